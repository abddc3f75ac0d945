namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The multi-file input of the gridding tool.
    /// </summary>
    public class MultiInputFileUploadVm
    {
        /// <summary>
        /// The view showing the input files; set by the view once it exists.
        /// </summary>
        public MultiFileGriddingInputViewHost MultiFileGriddingInputView { get; set; }
    }
}
