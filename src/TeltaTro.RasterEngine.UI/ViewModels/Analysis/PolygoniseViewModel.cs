namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Polygonise tool window.
    /// </summary>
    public class PolygoniseViewModel : ViewModelBase
    {
    }
}
