namespace TeltaTro.RasterEngine.UI.ViewModels.Utilities
{
    /// <summary>
    /// The view model of the Render to File tool window.
    /// </summary>
    public class RenderToFileVM : ViewModelBase
    {
    }
}
