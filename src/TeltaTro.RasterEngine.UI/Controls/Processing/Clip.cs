namespace TeltaTro.RasterEngine.UI.Controls.Processing
{
    /// <summary>
    /// The Clip tool window.
    /// </summary>
    public class Clip : RasterUserControlBase
    {
    }
}
