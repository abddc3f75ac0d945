// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    public class RasterBandInfo { public RasterBandType BandType { get; set; } public string Name { get; set; } }
}
