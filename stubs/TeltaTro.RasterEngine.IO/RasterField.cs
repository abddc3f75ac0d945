// Stand-in for the raster engine (TeltaTro.RasterEngine.IO): reads ESRI ASCII grids; not the real engine. See README.md.
using System.Collections.Generic;
using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.IO
{
    /// <summary>
    /// A field of a raster, with its bands.
    /// </summary>
    public class RasterField
    {
        /// <summary>
        /// Names the field, its type and its bands.
        /// </summary>
        public RasterField(string name, RasterFieldType type, IList<RasterBand> bands)
        {
            Name = name;
            Type = type;
            Bands = bands;
        }

        /// <summary>
        /// The name of the field.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The type of the field.
        /// </summary>
        public RasterFieldType Type { get; }

        /// <summary>
        /// The bands of the field.
        /// </summary>
        public IList<RasterBand> Bands { get; }
    }
}
