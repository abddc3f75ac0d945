// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A ribbon tab of the in-memory host.
    /// </summary>
    public class RibbonTabControl : HostControl, IRibbonTab
    {
        /// <summary>
        /// Creates a tab.
        /// </summary>
        public RibbonTabControl(InMemoryTeltaTroPro host, string name, string caption)
            : base(name, caption)
        {
            Groups = new ControlCollection(host, (groupName, groupCaption) => new RibbonGroupControl(host, groupName, groupCaption));
        }

        /// <summary>
        /// The groups of the tab.
        /// </summary>
        public ControlCollection Groups { get; }

        IRibbonControlGroupCollection IRibbonTab.Groups
        {
            get { return Groups; }
        }
    }
}
