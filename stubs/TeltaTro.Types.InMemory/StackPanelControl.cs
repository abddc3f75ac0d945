// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A stack panel of the in-memory host.
    /// </summary>
    public class StackPanelControl : HostControlGroup, IStackPanel
    {
        /// <summary>
        /// Creates a stack panel.
        /// </summary>
        public StackPanelControl(InMemoryTeltaTroPro host, string name, string caption)
            : base(host, name, caption)
        {
        }

        /// <summary>
        /// A System.Windows.Controls.Orientation value.
        /// </summary>
        public object Orientation { get; set; }
    }
}
