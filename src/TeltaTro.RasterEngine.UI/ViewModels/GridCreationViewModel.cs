// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System.Collections.ObjectModel;
using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    public class GridCreationViewModel : ViewModelBase
    {
        public GridCreationViewModel(ObservableCollection<string> gridNames, GridCreationMethodTypes creationType, bool isMultiFileView) { }
        public ObservableCollection<string> OpenedFileNames { get; set; }
        public object AddIn { get; set; }
        public MultiInputFileUploadVm MultiInputFileUpload { get; } = new MultiInputFileUploadVm();
        public void SelectInputGridItem(string fileName) { }
        public void SetOpenFileName(string fileName) { }
    }
}
