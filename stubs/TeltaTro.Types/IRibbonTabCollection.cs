// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The tabs of the ribbon or of a contextual tab group.
    /// </summary>
    public interface IRibbonTabCollection
    {
        /// <summary>
        /// The number of tabs.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// The tab at that position.
        /// </summary>
        IRibbonTab this[int index] { get; }

        /// <summary>
        /// The tab of that name, or null.
        /// </summary>
        IRibbonTab this[string name] { get; }

        /// <summary>
        /// Creates a tab at a position.
        /// </summary>
        IRibbonTab Insert(int index, string name, string caption);

        /// <summary>
        /// Removes a tab.
        /// </summary>
        bool Remove(IRibbonTab tab);
    }
}
