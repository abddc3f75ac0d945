namespace TeltaTro.RasterEngine.UI.Controls.Processing
{
    /// <summary>
    /// The Resample tool window.
    /// </summary>
    public class ReSample : RasterUserControlBase
    {
    }
}
