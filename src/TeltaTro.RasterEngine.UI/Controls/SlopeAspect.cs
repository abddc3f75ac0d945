namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Slope and Aspect tool window.
    /// </summary>
    public class SlopeAspect : RasterUserControlBase
    {
    }
}
