namespace TeltaTro.RasterEngine.UI.Controls.Processing
{
    /// <summary>
    /// The Merge tool window.
    /// </summary>
    public class MergeRasters : RasterUserControlBase
    {
    }
}
