namespace TeltaTro.RasterEngine.UI.Controls.Warp
{
    /// <summary>
    /// The Warp Image tool window.
    /// </summary>
    public class WarpImageControl : RasterUserControlBase
    {
    }
}
