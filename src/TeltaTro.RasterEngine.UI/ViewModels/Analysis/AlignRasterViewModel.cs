namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Align tool window.
    /// </summary>
    public class AlignRasterViewModel : ViewModelBase
    {
    }
}
