// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// An item of a ribbon gallery.
    /// </summary>
    public interface IRibbonGalleryItem : IControl, IRibbonItem, IImageControl, ICommandControl
    {
        /// <summary>
        /// Whether a click checks the item.
        /// </summary>
        bool CheckOnClick { set; }
    }
}
