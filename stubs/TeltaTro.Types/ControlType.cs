// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The kinds of control the host creates in the ribbon, backstage and status bar.
    /// </summary>
    public enum ControlType
    {
        Button,
        ToolButton,
        GalleryControl,
        GalleryItem,
        StackPanel,
        Custom,
        Split,
        DropDown,
        Label
    }
}
