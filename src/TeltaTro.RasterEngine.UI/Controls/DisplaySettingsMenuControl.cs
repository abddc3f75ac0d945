// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System.Windows.Controls;

namespace TeltaTro.RasterEngine.UI.Controls
{
    public class DisplaySettingsMenuControl : UserControl { public void ToggleColorPopup(bool flag) { } }
}
