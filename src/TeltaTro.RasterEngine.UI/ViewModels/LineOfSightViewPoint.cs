namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// An end of a sight line: a map point and the height above the ground.
    /// </summary>
    public class LineOfSightViewPoint
    {
        /// <summary>
        /// Describes the view point.
        /// </summary>
        public LineOfSightViewPoint(double x, double y, double offset)
        {
            X = x;
            Y = y;
            Offset = offset;
        }

        /// <summary>
        /// The map x coordinate.
        /// </summary>
        public double X { get; }

        /// <summary>
        /// The map y coordinate.
        /// </summary>
        public double Y { get; }

        /// <summary>
        /// The height above the ground.
        /// </summary>
        public double Offset { get; }
    }
}
