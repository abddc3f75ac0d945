// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A group of items in a ribbon gallery.
    /// </summary>
    public interface IRibbonGalleryGroup : IControlGroup, IRibbonItem
    {
        /// <summary>
        /// The gallery filters that show the group.
        /// </summary>
        int[] FilterIndex { set; }
    }
}
