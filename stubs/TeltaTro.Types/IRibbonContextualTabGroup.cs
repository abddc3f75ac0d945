// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// Tabs the host shows only in a context, such as a selected layer.
    /// </summary>
    public interface IRibbonContextualTabGroup
    {
        /// <summary>
        /// The tabs of the group.
        /// </summary>
        IRibbonTabCollection Tabs { get; }
    }
}
