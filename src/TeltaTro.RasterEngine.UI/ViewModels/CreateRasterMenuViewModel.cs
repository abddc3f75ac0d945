// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System.Windows.Input;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    public class CreateRasterMenuViewModel : ViewModelBase
    {
        public CreateRasterMenuViewModel(ICommand griddingCommand) { }
        public CreateRasterMenuViewModel(ICommand griddingCommand, bool isMultiFile) { }
    }
}
