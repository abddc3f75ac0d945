// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System;

namespace TeltaTro.Types
{
    /// <summary>
    /// A window was docked, floated or hidden.
    /// </summary>
    public class WindowStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Describes the happening.
        /// </summary>
        public WindowStateChangedEventArgs(IWindowInfo winInfo, WindowDockState newWindowState)
        {
            WinInfo = winInfo;
            NewWindowState = newWindowState;
        }

        /// <summary>
        /// The window.
        /// </summary>
        public IWindowInfo WinInfo { get; }

        /// <summary>
        /// Its new state.
        /// </summary>
        public WindowDockState NewWindowState { get; }
    }
}
