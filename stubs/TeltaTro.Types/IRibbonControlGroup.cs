// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System;

namespace TeltaTro.Types
{
    /// <summary>
    /// A group of a ribbon tab.
    /// </summary>
    public interface IRibbonControlGroup : IControlGroup, IRibbonItem
    {
        /// <summary>
        /// Whether the group is shown.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Whether the group's dialog launcher is shown.
        /// </summary>
        bool IsLauncherVisible { set; }

        /// <summary>
        /// The image shown when the group is collapsed.
        /// </summary>
        Uri CollapsedImage { set; }
    }
}
