namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The hillshade tool window.
    /// </summary>
    public class HillShade : RasterUserControlBase
    {
    }
}
