// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System.Windows.Controls.Primitives;

namespace TeltaTro.Types
{
    /// <summary>
    /// A ribbon tooltip.
    /// </summary>
    public class TeltaTroRibbonToolTip
    {
        /// <summary>
        /// The title.
        /// </summary>
        public string ToolTipText { get; set; }

        /// <summary>
        /// The description.
        /// </summary>
        public string ToolTipDescription { get; set; }

        /// <summary>
        /// The text shown while the control is disabled.
        /// </summary>
        public string ToolTipDisabledText { get; set; }

        /// <summary>
        /// Where the tooltip opens.
        /// </summary>
        public PlacementMode Placement { get; set; }

        /// <summary>
        /// The horizontal offset.
        /// </summary>
        public double HorizontalOffSet { get; set; }

        /// <summary>
        /// The vertical offset.
        /// </summary>
        public double VerticalOffSet { get; set; }
    }
}
