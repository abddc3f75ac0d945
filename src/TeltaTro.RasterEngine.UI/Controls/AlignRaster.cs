namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Align tool window.
    /// </summary>
    public class AlignRaster : RasterUserControlBase
    {
    }
}
