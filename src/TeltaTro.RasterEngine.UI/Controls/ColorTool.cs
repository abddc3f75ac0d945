// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
namespace TeltaTro.RasterEngine.UI.Controls
{
    public class ColorTool : RasterUserControlBase { }
}
