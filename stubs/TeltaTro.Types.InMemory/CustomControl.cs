// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A custom control of the in-memory host: it keeps the content it is given.
    /// </summary>
    public class CustomControl : HostControl, IRibbonCustomControl
    {
        /// <summary>
        /// Creates a custom control.
        /// </summary>
        public CustomControl(string name, string caption)
            : base(name, caption)
        {
        }

        /// <summary>
        /// The hosted content.
        /// </summary>
        public object Content { get; private set; }

        /// <summary>
        /// Hosts the given content.
        /// </summary>
        public void SetContent(System.AddIn.Contract.INativeHandleContract content)
        {
            Content = content;
        }
    }
}
