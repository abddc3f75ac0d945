namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Import tool window.
    /// </summary>
    public class ImportAscii : RasterUserControlBase
    {
    }
}
