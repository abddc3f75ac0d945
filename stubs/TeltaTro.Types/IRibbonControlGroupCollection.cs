// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The groups of a ribbon tab.
    /// </summary>
    public interface IRibbonControlGroupCollection
    {
        /// <summary>
        /// The group of that name, or null.
        /// </summary>
        IRibbonControlGroup this[string name] { get; }

        /// <summary>
        /// Creates a group.
        /// </summary>
        IRibbonControlGroup Add(string name, string caption);

        /// <summary>
        /// Removes a group.
        /// </summary>
        bool Remove(IRibbonControlGroup group);
    }
}
