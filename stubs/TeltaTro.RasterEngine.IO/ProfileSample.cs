// Stand-in for the raster engine (TeltaTro.RasterEngine.IO): reads ESRI ASCII grids; not the real engine. See README.md.
namespace TeltaTro.RasterEngine.IO
{
    /// <summary>
    /// A raster value at a point along a line.
    /// </summary>
    public class ProfileSample
    {
        /// <summary>
        /// Describes the sample.
        /// </summary>
        public ProfileSample(double distance, double x, double y, double? value)
        {
            Distance = distance;
            X = x;
            Y = y;
            Value = value;
        }

        /// <summary>
        /// The distance from the start of the line, along it.
        /// </summary>
        public double Distance { get; }

        /// <summary>
        /// The map x coordinate.
        /// </summary>
        public double X { get; }

        /// <summary>
        /// The map y coordinate.
        /// </summary>
        public double Y { get; }

        /// <summary>
        /// The cell value, or null outside the grid or on NODATA.
        /// </summary>
        public double? Value { get; }
    }
}
