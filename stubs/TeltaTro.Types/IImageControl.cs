// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System;

namespace TeltaTro.Types
{
    /// <summary>
    /// A control that shows an icon.
    /// </summary>
    public interface IImageControl
    {
        /// <summary>
        /// The large icon.
        /// </summary>
        Uri LargeIcon { set; }

        /// <summary>
        /// The small icon.
        /// </summary>
        Uri SmallIcon { set; }

        /// <summary>
        /// Whether the large icon is shown.
        /// </summary>
        bool IsLarge { set; }
    }
}
