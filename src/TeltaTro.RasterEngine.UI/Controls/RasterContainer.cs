// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System.Windows;
using System.Windows.Controls;

namespace TeltaTro.RasterEngine.UI.Controls
{
    public class RasterContainer : ContentControl { public Visibility FooterVisibility { get; set; } }
}
