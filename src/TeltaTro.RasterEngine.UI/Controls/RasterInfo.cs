namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Raster Information tool window.
    /// </summary>
    public class RasterInfo : RasterUserControlBase
    {
    }
}
