namespace TeltaTro.RasterEngine.UI.ViewModels.Processing
{
    /// <summary>
    /// The view model of the Reproject tool window.
    /// </summary>
    public class ReprojectViewmodel : ViewModelBase
    {
        /// <summary>
        /// Creates the view model in master mode or not, as the ribbon asks.
        /// </summary>
        public ReprojectViewmodel(bool masterMode)
        {
            MasterMode = masterMode;
        }

        /// <summary>
        /// Whether the tool runs in master mode.
        /// </summary>
        public bool MasterMode { get; }
    }
}
