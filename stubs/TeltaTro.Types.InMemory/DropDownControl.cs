// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A drop-down of the in-memory host.
    /// </summary>
    public class DropDownControl : HostControlGroup, IRibbonDropDownControl
    {
        /// <summary>
        /// Creates a drop-down.
        /// </summary>
        public DropDownControl(InMemoryTeltaTroPro host, string name, string caption)
            : base(host, name, caption)
        {
        }
    }
}
