namespace TeltaTro.RasterEngine.UI.ViewModels.Processing
{
    /// <summary>
    /// The view model of the Import tool window.
    /// </summary>
    public class ImportViewModel : ViewModelBase
    {
    }
}
