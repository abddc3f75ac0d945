// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A ribbon split button: a command and a list of child controls.
    /// </summary>
    public interface IRibbonSplitControl : IControlGroup, IControl, IRibbonItem, IImageControl, ICommandControl
    {
        /// <summary>
        /// Whether the split button runs the child last used.
        /// </summary>
        bool RememberLastCommand { set; }
    }
}
