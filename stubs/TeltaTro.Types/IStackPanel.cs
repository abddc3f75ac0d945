// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A ribbon panel that stacks its controls.
    /// </summary>
    public interface IStackPanel : IControlGroup, IRibbonItem
    {
        /// <summary>
        /// The stacking direction (a System.Windows.Controls.Orientation).
        /// </summary>
        object Orientation { set; }
    }
}
