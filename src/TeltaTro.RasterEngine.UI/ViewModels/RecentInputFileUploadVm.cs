namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The input file box of a tool: the text of the chosen file.
    /// </summary>
    public class RecentInputFileUploadVm : ViewModelBase
    {
        private string _editableText;

        /// <summary>
        /// The file name shown and edited in the box.
        /// </summary>
        public string EditableText
        {
            get { return _editableText; }
            set { SetProperty(ref _editableText, value); }
        }
    }
}
