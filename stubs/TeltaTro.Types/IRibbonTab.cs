// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A ribbon tab.
    /// </summary>
    public interface IRibbonTab : IRibbonItem
    {
        /// <summary>
        /// The groups of the tab.
        /// </summary>
        IRibbonControlGroupCollection Groups { get; }
    }
}
