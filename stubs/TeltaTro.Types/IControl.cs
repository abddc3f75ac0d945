// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A control with a tooltip.
    /// </summary>
    public interface IControl : ITeltaTroControl
    {
        /// <summary>
        /// The tooltip, usually a <see cref="TeltaTroRibbonToolTip"/>.
        /// </summary>
        object ToolTip { set; }
    }
}
