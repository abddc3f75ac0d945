// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A contextual tab group of the in-memory host.
    /// </summary>
    public class ContextualTabGroup : HostControl, IRibbonContextualTabGroup
    {
        /// <summary>
        /// Creates a contextual tab group.
        /// </summary>
        public ContextualTabGroup(InMemoryTeltaTroPro host, string name, string caption)
            : base(name, caption)
        {
            Tabs = new ControlCollection(host, (tabName, tabCaption) => new RibbonTabControl(host, tabName, tabCaption));
        }

        /// <summary>
        /// The tabs of the group.
        /// </summary>
        public ControlCollection Tabs { get; }

        IRibbonTabCollection IRibbonContextualTabGroup.Tabs
        {
            get { return Tabs; }
        }
    }
}
