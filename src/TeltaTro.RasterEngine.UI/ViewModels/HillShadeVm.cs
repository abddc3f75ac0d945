// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    public class HillShadeVm : ViewModelBase
    {
        public HillShadeVm() { }
        public HillShadeVm(List<string> linkedFiles) { }
        public RecentInputFileUploadVm RecentInputFileUpload { get; } = new RecentInputFileUploadVm();
        public ObservableCollection<string> OpenedFileNames { get; set; }
        public void SelectInputGridItem(string fileName) { }
    }
}
