using TeltaTro.RasterEngine.IO;

namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// A raster file as the raster engine reports it: the raster read, or why it could not be read.
    /// </summary>
    public class RasterMetadata
    {
        /// <summary>
        /// The raster file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Why the engine could not read the file, or null.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// The raster read by the engine (size, cell size, extent, no-data value, fields), or null.
        /// </summary>
        public Raster Raster { get; set; }

        /// <summary>
        /// The smallest cell value, when statistics were read.
        /// </summary>
        public double? Minimum { get; set; }

        /// <summary>
        /// The largest cell value, when statistics were read.
        /// </summary>
        public double? Maximum { get; set; }
    }
}
