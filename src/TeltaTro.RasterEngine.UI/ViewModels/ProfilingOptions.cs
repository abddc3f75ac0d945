namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The options of a profile: the map marker and the view points of a line of sight.
    /// </summary>
    public class ProfilingOptions
    {
        /// <summary>
        /// How the profile position is marked on the map.
        /// </summary>
        public MarkerOptions ShowMarkerOnMap { get; } = new MarkerOptions();

        /// <summary>
        /// The source of the sight line.
        /// </summary>
        public LineOfSightViewPoint SourceViewPoint { get; set; }

        /// <summary>
        /// The destination of the sight line.
        /// </summary>
        public LineOfSightViewPoint DestinationViewPoint { get; set; }

        /// <summary>
        /// The height of the source above the ground.
        /// </summary>
        public double SourceOffSet { get; set; }

        /// <summary>
        /// The height of the destination above the ground.
        /// </summary>
        public double DestinationOffSet { get; set; }
    }
}
