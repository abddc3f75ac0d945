// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A control that lives in the ribbon.
    /// </summary>
    public interface IRibbonItem : ITeltaTroControl
    {
        /// <summary>
        /// The key tip of the control.
        /// </summary>
        string KeyTip { set; }
    }
}
