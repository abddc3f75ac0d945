namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Statistics tool window.
    /// </summary>
    public class Statistics : RasterUserControlBase
    {
    }
}
