// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The contextual tab groups of the ribbon.
    /// </summary>
    public interface IRibbonContextualTabGroupCollection
    {
        /// <summary>
        /// The number of groups.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// The group of that name, or null.
        /// </summary>
        IRibbonContextualTabGroup this[string name] { get; }
    }
}
