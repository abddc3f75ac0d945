namespace TeltaTro.RasterEngine.UI.ViewModels.Processing
{
    /// <summary>
    /// The view model of the Convert tool window.
    /// </summary>
    public class ConvertViewModel : ViewModelBase
    {
        /// <summary>
        /// Creates the view model; the ribbon passes whether its control was selected.
        /// </summary>
        public ConvertViewModel(bool isSelected)
        {
            IsSelected = isSelected;
        }

        /// <summary>
        /// Whether the ribbon control that opened the tool was selected.
        /// </summary>
        public bool IsSelected { get; }
    }
}
