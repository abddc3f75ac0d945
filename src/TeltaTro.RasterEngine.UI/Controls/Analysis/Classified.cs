namespace TeltaTro.RasterEngine.UI.Controls.Analysis
{
    /// <summary>
    /// The Classify tool window.
    /// </summary>
    public class Classified : RasterUserControlBase
    {
    }
}
