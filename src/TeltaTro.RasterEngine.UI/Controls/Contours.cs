namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Contours tool window.
    /// </summary>
    public class Contours : RasterUserControlBase
    {
    }
}
