namespace TeltaTro.RasterEngine.UI.ViewModels.Utilities
{
    /// <summary>
    /// The view model of the Export tool window.
    /// </summary>
    public class ExportViewModel : ViewModelBase
    {
    }
}
