namespace TeltaTro.RasterEngine.UI.Controls.Analysis
{
    /// <summary>
    /// The Point Inspection tool window.
    /// </summary>
    public class PointInspect : RasterUserControlBase
    {
    }
}
