namespace TeltaTro.RasterEngine.UI.Controls.Analysis
{
    /// <summary>
    /// The Line Inspection tool window.
    /// </summary>
    public class LineInspect : RasterUserControlBase
    {
    }
}
