namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Volume tool window.
    /// </summary>
    public class VolumeViewModel : ViewModelBase
    {
    }
}
