namespace TeltaTro.RasterEngine.UI.Controls.Analysis
{
    /// <summary>
    /// The Region Inspection tool window.
    /// </summary>
    public class RegionInspect : RasterUserControlBase
    {
    }
}
