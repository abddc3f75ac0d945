// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System;

namespace TeltaTro.Types
{
    /// <summary>
    /// A window was activated.
    /// </summary>
    public class WindowActivatedEventArgs : EventArgs
    {
        /// <summary>
        /// Describes the happening.
        /// </summary>
        public WindowActivatedEventArgs(IWindowInfo activatedWinInfo)
        {
            ActivatedWinInfo = activatedWinInfo;
        }

        /// <summary>
        /// The activated window.
        /// </summary>
        public IWindowInfo ActivatedWinInfo { get; }
    }
}
