// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A split button of the in-memory host.
    /// </summary>
    public class SplitControl : HostControlGroup, IRibbonSplitControl
    {
        /// <summary>
        /// Creates a split button.
        /// </summary>
        public SplitControl(InMemoryTeltaTroPro host, string name, string caption)
            : base(host, name, caption)
        {
        }

        /// <summary>
        /// Whether the split button runs the child last used.
        /// </summary>
        public bool RememberLastCommand { get; set; }
    }
}
