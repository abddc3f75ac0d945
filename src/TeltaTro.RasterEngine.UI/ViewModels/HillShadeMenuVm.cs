// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System;
using System.Windows.Input;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    public class HillShadeMenuVm : ViewModelBase
    {
        public HillShadeMenuVm(ICommand hillShadeCommand) { }
        public Func<string> ActiveFileNameExtractor { get; set; }
        public Action<string> ExecuteMapBasicCommand { get; set; }
        public Action<HelpTopic> HelpInvoker { get; set; }
    }
}
