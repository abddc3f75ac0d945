namespace TeltaTro.RasterEngine.UI.ViewModels.Utilities
{
    /// <summary>
    /// The view model of the Raster Processor tool window.
    /// </summary>
    public class RasterProcessorVM : ViewModelBase
    {
    }
}
