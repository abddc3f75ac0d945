namespace TeltaTro.RasterEngine.UI.ViewModels.WarpImage
{
    /// <summary>
    /// The view model of the Warp Image tool window.
    /// </summary>
    public class WarpImageVM : ViewModelBase
    {
    }
}
