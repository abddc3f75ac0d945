using System.Collections.Generic;
using TeltaTro.RasterEngine.IO;

namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// What the raster engine reports about a raster file.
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
        /// The number of columns.
        /// </summary>
        public int Columns { get; set; }

        /// <summary>
        /// The number of rows.
        /// </summary>
        public int Rows { get; set; }

        /// <summary>
        /// The cell size in map units.
        /// </summary>
        public double CellSize { get; set; }

        /// <summary>
        /// The extent: lower-left x.
        /// </summary>
        public double XMin { get; set; }

        /// <summary>
        /// The extent: lower-left y.
        /// </summary>
        public double YMin { get; set; }

        /// <summary>
        /// The extent: upper-right x.
        /// </summary>
        public double XMax { get; set; }

        /// <summary>
        /// The extent: upper-right y.
        /// </summary>
        public double YMax { get; set; }

        /// <summary>
        /// The value of cells without data, if any.
        /// </summary>
        public double? NoDataValue { get; set; }

        /// <summary>
        /// The smallest cell value, when statistics were read.
        /// </summary>
        public double? Minimum { get; set; }

        /// <summary>
        /// The largest cell value, when statistics were read.
        /// </summary>
        public double? Maximum { get; set; }

        /// <summary>
        /// The fields, each with its bands.
        /// </summary>
        public IList<RasterField> Fields { get; set; } = new List<RasterField>();
    }
}
