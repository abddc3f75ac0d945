// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A ribbon button of the in-memory host.
    /// </summary>
    public class ButtonControl : HostControl, IRibbonButtonControl
    {
        /// <summary>
        /// Creates a button.
        /// </summary>
        public ButtonControl(string name, string caption)
            : base(name, caption)
        {
        }

        /// <summary>
        /// Whether the button is shown as selected.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// A value the add-in keeps with the button.
        /// </summary>
        public object Tag { get; set; }
    }
}
