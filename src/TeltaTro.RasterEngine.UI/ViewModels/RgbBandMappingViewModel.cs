// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
namespace TeltaTro.RasterEngine.UI.ViewModels
{
    public class RgbBandMappingViewModel : ViewModelBase { }
}
