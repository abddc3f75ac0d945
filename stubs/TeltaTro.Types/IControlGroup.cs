// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A control that holds other controls.
    /// </summary>
    public interface IControlGroup : ITeltaTroControl
    {
        /// <summary>
        /// The child controls.
        /// </summary>
        IControlCollection Controls { get; }
    }
}
