// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A control of the in-memory host that holds other controls (group, panel, drop-down, status bar, backstage tab).
    /// </summary>
    public class HostControlGroup : HostControl, IControlGroup, IBackStageTabItem
    {
        /// <summary>
        /// Creates a group whose children the host creates.
        /// </summary>
        public HostControlGroup(InMemoryTeltaTroPro host, string name, string caption)
            : base(name, caption)
        {
            Controls = new ControlCollection(host, null);
        }

        /// <summary>
        /// The child controls.
        /// </summary>
        public ControlCollection Controls { get; }

        IControlCollection IControlGroup.Controls
        {
            get { return Controls; }
        }

        IControlCollection IBackStageTabItem.Controls
        {
            get { return Controls; }
        }
    }
}
