// Stand-in for the raster engine (TeltaTro.RasterEngine.Common); not the real engine. See README.md.
using System.IO;

namespace TeltaTro.RasterEngine.Common
{
    /// <summary>
    /// The engine's general preferences.
    /// </summary>
    public class CommonPreferences
    {
        /// <summary>
        /// The directory for temporary files.
        /// </summary>
        public string TempDirectory { get; set; } = Path.GetTempPath();
    }
}
