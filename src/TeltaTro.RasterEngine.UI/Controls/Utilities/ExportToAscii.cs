namespace TeltaTro.RasterEngine.UI.Controls.Utilities
{
    /// <summary>
    /// The Export tool window.
    /// </summary>
    public class ExportToAscii : RasterUserControlBase
    {
    }
}
