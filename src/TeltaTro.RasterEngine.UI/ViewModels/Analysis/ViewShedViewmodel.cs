namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Viewshed tool window.
    /// </summary>
    public class ViewShedViewmodel : ViewModelBase
    {
    }
}
