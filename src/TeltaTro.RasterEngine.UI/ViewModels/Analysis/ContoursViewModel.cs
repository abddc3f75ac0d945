namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Contours tool window.
    /// </summary>
    public class ContoursViewModel : ViewModelBase
    {
    }
}
