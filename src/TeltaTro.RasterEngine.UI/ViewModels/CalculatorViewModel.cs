using System.Collections.ObjectModel;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The view model of the Calculator tool window.
    /// </summary>
    public class CalculatorViewModel : ViewModelBase
    {
        /// <summary>
        /// The raster and grid files open in the host, the calculator's inputs.
        /// </summary>
        public ObservableCollection<string> OpenedFileNames { get; set; }
    }
}
