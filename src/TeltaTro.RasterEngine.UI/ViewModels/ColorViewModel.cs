// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    public class ColorViewModel : ColorVMBase
    {
        public ColorViewModel(ICommand advancedColorCommand) { }
        public Action<HelpTopic> HelpInvoker { get; set; }
        public ObservableCollection<RasterFieldInfo> FieldItemSource { get; set; }
        public RasterFieldInfo SelectedFieldInfo { get; set; }
        public ObservableCollection<RasterBandInfo> BandItemSource { get; set; }
        public RasterBandInfo SelectedPseudoBandInfo { get; set; }
        public RgbBandMappingViewModel RgbBandMappingVm { get; set; }
        public bool IsRasterHandlerUsed { get; set; }
        public ICommand FieldMappingCommand { get; set; }
        public ICommand PseudoBandMappingCommand { get; set; }
        public ICommand DisplayModeCommand { get; set; }
        public ICommand UnderviewInterpolationCommand { get; set; }
        public RenderStyleType SelectedRenderStyleType { get; set; }
        public ColorTableInfo ActiveColorTable { get; set; }
        public string ActiveFileName { get; set; }
        public int SelectedUnderviewMethod { get; set; }
        public int SelectedUnderviewInterpolationMethod { get; set; }
        public int SetDefaultUnderviewInterpolationMethod() { throw new NotImplementedException(); }
        public void SetActiveRenderSettings(string fileName, bool isRasterHandlerUsed) { throw new NotImplementedException(); }
        public void SaveRenderSettings(ColorChangeType changeType) { throw new NotImplementedException(); }
        public void ResetColourSettings() { throw new NotImplementedException(); }
        public static bool CanApplyColorSetting(string fileName, ColorChangeOptions option, bool isRasterHandlerUsed) { throw new NotImplementedException(); }
    }
}
