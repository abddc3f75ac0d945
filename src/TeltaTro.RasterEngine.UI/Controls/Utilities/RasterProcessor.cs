namespace TeltaTro.RasterEngine.UI.Controls.Utilities
{
    /// <summary>
    /// The Raster Processor tool window.
    /// </summary>
    public class RasterProcessor : RasterUserControlBase
    {
    }
}
