namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Temporal Analysis tool window.
    /// </summary>
    public class TemporalRender : RasterUserControlBase
    {
    }
}
