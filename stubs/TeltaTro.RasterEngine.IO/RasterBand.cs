// Stand-in for the raster engine (TeltaTro.RasterEngine.IO): reads ESRI ASCII grids; not the real engine. See README.md.
using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.IO
{
    /// <summary>
    /// A band of a raster field.
    /// </summary>
    public class RasterBand
    {
        /// <summary>
        /// Names the band and its type.
        /// </summary>
        public RasterBand(string name, RasterBandType bandType)
        {
            Name = name;
            BandType = bandType;
        }

        /// <summary>
        /// The name of the band.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The type of the band.
        /// </summary>
        public RasterBandType BandType { get; }
    }
}
