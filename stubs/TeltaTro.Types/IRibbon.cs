// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The host's ribbon.
    /// </summary>
    public interface IRibbon
    {
        /// <summary>
        /// The tabs.
        /// </summary>
        IRibbonTabCollection Tabs { get; }

        /// <summary>
        /// The contextual tab groups.
        /// </summary>
        IRibbonContextualTabGroupCollection ContextualTabGroups { get; }
    }
}
