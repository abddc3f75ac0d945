namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Point Inspection tool window.
    /// </summary>
    public class PointInspectViewModel : ViewModelBase
    {
    }
}
