namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Line Inspection tool window.
    /// </summary>
    public class LineInspectViewModel : ViewModelBase
    {
    }
}
