namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Region Inspection tool window.
    /// </summary>
    public class RegionInspectViewModel : ViewModelBase
    {
    }
}
