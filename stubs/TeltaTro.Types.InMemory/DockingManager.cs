// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System.Collections.Generic;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// Docks content as tool windows of the in-memory host.
    /// </summary>
    public class DockingManager : IDockingManager
    {
        private readonly InMemoryTeltaTroPro _host;

        /// <summary>
        /// Creates the docking manager of a host.
        /// </summary>
        public DockingManager(InMemoryTeltaTroPro host)
        {
            _host = host;
        }

        /// <summary>
        /// Opens a tool window with the content, caption and properties, and answers it.
        /// </summary>
        public IWindowInfo DockUserControl(INativeHandleContract control, string caption, List<KeyValuePair<string, string>> properties)
        {
            HostWindow window = _host.OpenWindow(WindowType.RasterRibbonTool, caption);
            window.Content = control;
            window.Properties.AddRange(properties);
            return window;
        }
    }
}
