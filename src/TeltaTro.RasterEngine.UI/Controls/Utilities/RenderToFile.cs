namespace TeltaTro.RasterEngine.UI.Controls.Utilities
{
    /// <summary>
    /// The Render to File tool window.
    /// </summary>
    public class RenderToFile : RasterUserControlBase
    {
    }
}
