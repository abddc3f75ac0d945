namespace TeltaTro.RasterEngine.UI.ViewModels.Processing
{
    /// <summary>
    /// The view model of the Rasterize tool window.
    /// </summary>
    public class RasterizeViewModel : ViewModelBase
    {
    }
}
