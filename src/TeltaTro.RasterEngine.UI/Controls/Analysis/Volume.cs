namespace TeltaTro.RasterEngine.UI.Controls.Analysis
{
    /// <summary>
    /// The Volume tool window.
    /// </summary>
    public class Volume : RasterUserControlBase
    {
    }
}
