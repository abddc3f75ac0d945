// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System.Collections.Generic;

namespace TeltaTro.Types
{
    /// <summary>
    /// Docks the add-in's tool windows in the host.
    /// </summary>
    public interface IDockingManager
    {
        /// <summary>
        /// Docks the content as a new window and answers the window.
        /// </summary>
        IWindowInfo DockUserControl(INativeHandleContract control, string caption, List<KeyValuePair<string, string>> properties);
    }
}
