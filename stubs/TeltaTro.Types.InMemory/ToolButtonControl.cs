// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A tool button of the in-memory host.
    /// </summary>
    public class ToolButtonControl : HostControl, IRibbonToolButtonControl
    {
        /// <summary>
        /// Creates a tool button with the id the host gave it.
        /// </summary>
        public ToolButtonControl(string name, string caption, int toolButtonId)
            : base(name, caption)
        {
            ToolButtonId = toolButtonId;
        }

        /// <summary>
        /// The cursor shown while the tool is armed.
        /// </summary>
        public string Cursor { get; set; }

        /// <summary>
        /// How the tool draws on the map.
        /// </summary>
        public int DrawMode { get; set; }

        /// <summary>
        /// The id the host gave the tool.
        /// </summary>
        public int ToolButtonId { get; }
    }
}
