// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System.Windows.Controls;

namespace TeltaTro.Types
{
    /// <summary>
    /// A ribbon panel that stacks its controls.
    /// </summary>
    public interface IStackPanel : IControlGroup, IRibbonItem
    {
        /// <summary>
        /// The stacking direction.
        /// </summary>
        Orientation Orientation { set; }
    }
}
