// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    public class CreateRasterMenuInfo
    {
        public bool IsMultiFileView { get; set; }
        public GridCreationMethodTypes GridCreationMethod { get; set; }
    }
}
