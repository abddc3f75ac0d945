namespace TeltaTro.RasterEngine.UI.ViewModels.Processing
{
    /// <summary>
    /// The view model of the Combine tool window.
    /// </summary>
    public class CombineViewModel : ViewModelBase
    {
    }
}
