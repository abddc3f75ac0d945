namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Slope and Aspect tool window.
    /// </summary>
    public class SlopeAspectViewModel : ViewModelBase
    {
    }
}
