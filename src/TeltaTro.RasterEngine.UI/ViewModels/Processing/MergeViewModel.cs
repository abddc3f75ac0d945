namespace TeltaTro.RasterEngine.UI.ViewModels.Processing
{
    /// <summary>
    /// The view model of the Merge tool window.
    /// </summary>
    public class MergeViewModel : ViewModelBase
    {
        /// <summary>
        /// The rasters to merge.
        /// </summary>
        public GridFileNamesVm GridFileNames { get; } = new GridFileNamesVm();
    }
}
