namespace TeltaTro.RasterEngine.UI.ViewModels.Processing
{
    /// <summary>
    /// The view model of the Clip tool window.
    /// </summary>
    public class ClipViewModel : ViewModelBase
    {
    }
}
