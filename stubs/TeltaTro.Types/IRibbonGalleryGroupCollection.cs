// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The groups of a ribbon gallery.
    /// </summary>
    public interface IRibbonGalleryGroupCollection
    {
        /// <summary>
        /// The number of groups.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Creates a group.
        /// </summary>
        ITeltaTroControl Add(string name, string caption);
    }
}
