namespace TeltaTro.RasterEngine.UI.ViewModels.Processing
{
    /// <summary>
    /// The view model of the Resample tool window.
    /// </summary>
    public class ReSampleViewModel : ViewModelBase
    {
        /// <summary>
        /// Creates the view model in master mode or not, as the ribbon asks.
        /// </summary>
        public ReSampleViewModel(bool masterMode)
        {
            MasterMode = masterMode;
        }

        /// <summary>
        /// Whether the tool runs in master mode.
        /// </summary>
        public bool MasterMode { get; }
    }
}
