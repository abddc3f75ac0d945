using TeltaTro.RasterEngine.UI.ViewModels;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The colour tool window; it shows the view model that replaces its own when the raster's render style changes.
    /// </summary>
    public class ColorTool : RasterUserControlBase
    {
        /// <summary>
        /// Creates the window.
        /// </summary>
        public ColorTool()
        {
            DataContextChanged += (sender, e) =>
            {
                if (e.OldValue is ColorVMBase oldViewModel)
                {
                    oldViewModel.ViewModelChanged -= OnViewModelChanged;
                }

                if (e.NewValue is ColorVMBase newViewModel)
                {
                    newViewModel.ViewModelChanged += OnViewModelChanged;
                }
            };
        }

        private void OnViewModelChanged(object sender, ColorVMBase newViewModel)
        {
            DataContext = newViewModel;
        }
    }
}
