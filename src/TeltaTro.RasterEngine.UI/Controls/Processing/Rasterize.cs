namespace TeltaTro.RasterEngine.UI.Controls.Processing
{
    /// <summary>
    /// The Rasterize tool window.
    /// </summary>
    public class Rasterize : RasterUserControlBase
    {
    }
}
