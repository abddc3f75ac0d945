namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// A point in map coordinates.
    /// </summary>
    public class MiPoint
    {
        /// <summary>
        /// Creates a point.
        /// </summary>
        public MiPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// The x coordinate.
        /// </summary>
        public double X { get; }

        /// <summary>
        /// The y coordinate.
        /// </summary>
        public double Y { get; }
    }
}
