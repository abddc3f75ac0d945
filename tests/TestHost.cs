using System.IO;
using System.Linq;
using TeltaTro.RasterEngine.OM;
using TeltaTro.Types.InMemory;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeltaTro.RasterEngine.UI.Addin.Tests
{
    /// <summary>
    /// The one in-memory host the add-in's static object model talks to in the tests, emptied for each test.
    /// </summary>
    public static class TestHost
    {
        /// <summary>
        /// One host for every test, because MiApplication.MiApp is static; the assembly therefore
        /// turns off parallel tests.
        /// </summary>
        private static readonly InMemoryTeltaTroPro SharedHost = new InMemoryTeltaTroPro();

        public static InMemoryTeltaTroPro Fresh()
        {
            MiApplication.MiApp = SharedHost;
            // Copied first because CloseWindow changes Windows while it is being enumerated.
            foreach (HostWindow window in SharedHost.Windows.ToArray())
            {
                SharedHost.CloseWindow(window.WindowId);
            }

            // Windows are closed before their tables.
            SharedHost.CloseAll();
            return SharedHost;
        }

        /// <summary>
        /// Writes an ASCII grid of the given rows (north first) with its lower-left corner at (0, 0).
        /// </summary>
        public static string WriteGrid(double cellSize, params string[] rows)
        {
            // A random name keeps one test's grid apart from another's.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".asc");
            // For example, WriteGrid(1, "1 2", "3 4") gives ncols 2, nrows 2, cellsize 1, and an
            // extent from (0, 0) to (2, 2).
            File.WriteAllText(file, string.Format("ncols {0}\nnrows {1}\nxllcorner 0\nyllcorner 0\ncellsize {2}\nNODATA_value -9999\n{3}\n",
                rows[0].Split(' ').Length, rows.Length, cellSize, string.Join("\n", rows)));
            return file;
        }
    }
}
