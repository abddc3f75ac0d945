namespace TeltaTro.RasterEngine.UI.Controls.Processing
{
    /// <summary>
    /// The Reproject tool window.
    /// </summary>
    public class Reproject : RasterUserControlBase
    {
    }
}
