// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System.Collections.Generic;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A window of the in-memory host: a map window or a docked tool window.
    /// </summary>
    public class HostWindow : IWindowInfo
    {
        /// <summary>
        /// Describes a window.
        /// </summary>
        public HostWindow(int windowId, WindowType windowType, string name)
        {
            WindowId = windowId;
            WindowType = windowType;
            Name = name;
            Layers = new List<HostLayer>();
            Properties = new List<KeyValuePair<string, string>>();
            DockState = WindowDockState.Docked;
        }

        /// <summary>
        /// The id of the window.
        /// </summary>
        public int WindowId { get; }

        /// <summary>
        /// The kind of window.
        /// </summary>
        public WindowType WindowType { get; }

        /// <summary>
        /// The title of the window.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The layers of a map window, top first (layer 1).
        /// </summary>
        public List<HostLayer> Layers { get; }

        /// <summary>
        /// The docking properties a tool window was docked with.
        /// </summary>
        public List<KeyValuePair<string, string>> Properties { get; }

        /// <summary>
        /// The content of a docked tool window.
        /// </summary>
        public object Content { get; set; }

        /// <summary>
        /// Docked, floating or hidden.
        /// </summary>
        public WindowDockState DockState { get; set; }
    }
}
