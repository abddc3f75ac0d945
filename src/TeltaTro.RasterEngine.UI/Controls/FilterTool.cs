namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Filter tool window.
    /// </summary>
    public class FilterTool : RasterUserControlBase
    {
    }
}
