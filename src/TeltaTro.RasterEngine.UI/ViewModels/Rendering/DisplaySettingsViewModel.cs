// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System;
using System.Windows.Input;

namespace TeltaTro.RasterEngine.UI.ViewModels.Rendering
{
    public class DisplaySettingsViewModel : ViewModelBase
    {
        public DisplaySettingsViewModel(ICommand loadTemplateCommand) { }
        public Func<string> ActiveFileNameExtractor { get; set; }
        public Action<string> ExecuteMapBasicCommand { get; set; }
    }
}
