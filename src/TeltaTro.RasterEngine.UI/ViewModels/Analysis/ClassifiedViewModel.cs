namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Classify tool window.
    /// </summary>
    public class ClassifiedViewModel : ViewModelBase
    {
    }
}
