namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The view model of the Statistics tool window.
    /// </summary>
    public class StatisticsViewModel : ViewModelBase
    {
    }
}
