namespace TeltaTro.RasterEngine.UI.Controls.Processing
{
    /// <summary>
    /// The Combine tool window.
    /// </summary>
    public class Combine : RasterUserControlBase
    {
    }
}
