namespace TeltaTro.RasterEngine.UI.Controls.Analysis
{
    /// <summary>
    /// The Polygonise tool window.
    /// </summary>
    public class Polygonise : RasterUserControlBase
    {
    }
}
