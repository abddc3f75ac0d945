namespace TeltaTro.RasterEngine.UI.Controls.Processing
{
    /// <summary>
    /// The Convert tool window.
    /// </summary>
    public class Convert : RasterUserControlBase
    {
    }
}
