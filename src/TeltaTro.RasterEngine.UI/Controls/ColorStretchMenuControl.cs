// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System.Windows.Controls;

namespace TeltaTro.RasterEngine.UI.Controls
{
    public class ColorStretchMenuControl : UserControl { public void ToggleColorStretchPopup() { } }
}
