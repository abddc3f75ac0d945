// Example of the host's part, played by a stand-in: the in-memory host of stubs/TeltaTro.Types.InMemory, not TeltaTro Pro.
// It loads the add-in through its entry point, as TeltaTro Pro does. It runs where WPF runs (Windows). See README.md.
using System;
using TeltaTro.RasterEngine.UI.Addin;
using TeltaTro.Types.InMemory;

namespace HostExample
{
    /// <summary>
    /// Loads the Advanced Raster add-in into the in-memory host.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Creates the host and loads the add-in.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var host = new InMemoryTeltaTroPro();
            host.LoadAddIn(new RasterAddIn());
        }
    }
}
