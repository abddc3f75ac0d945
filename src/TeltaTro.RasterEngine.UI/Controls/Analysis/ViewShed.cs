namespace TeltaTro.RasterEngine.UI.Controls.Analysis
{
    /// <summary>
    /// The Viewshed tool window.
    /// </summary>
    public class ViewShed : RasterUserControlBase
    {
    }
}
