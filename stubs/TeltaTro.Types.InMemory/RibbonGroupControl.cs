// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A group of a ribbon tab of the in-memory host.
    /// </summary>
    public class RibbonGroupControl : HostControlGroup, IRibbonControlGroup
    {
        /// <summary>
        /// Creates a group.
        /// </summary>
        public RibbonGroupControl(InMemoryTeltaTroPro host, string name, string caption)
            : base(host, name, caption)
        {
            Visible = true;
        }

        /// <summary>
        /// Whether the group is shown.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Whether the dialog launcher is shown.
        /// </summary>
        public bool IsLauncherVisible { get; set; }

        /// <summary>
        /// The image shown when the group is collapsed.
        /// </summary>
        public Uri CollapsedImage { get; set; }
    }
}
