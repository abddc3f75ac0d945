using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TeltaTro.RasterEngine.IO;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The profile of one raster layer along one line: distances and cell values.
    /// </summary>
    public class CrossSectionSeries
    {
        /// <summary>
        /// Describes the profile.
        /// </summary>
        public CrossSectionSeries(string layerName, int objectIndex, IEnumerable<Point> points, IList<ProfileSample> samples)
        {
            LayerName = layerName;
            ObjectIndex = objectIndex;
            Points = points.ToList();
            Samples = samples;
        }

        /// <summary>
        /// The raster table the values are read from.
        /// </summary>
        public string LayerName { get; }

        /// <summary>
        /// The index of the selected object the line is (-1 for a drawn line).
        /// </summary>
        public int ObjectIndex { get; }

        /// <summary>
        /// The vertices of the line.
        /// </summary>
        public List<Point> Points { get; }

        /// <summary>
        /// The samples along the line.
        /// </summary>
        public IList<ProfileSample> Samples { get; }

        /// <summary>
        /// For a line of sight: whether each sample is visible from the source; otherwise null.
        /// </summary>
        public bool[] Visible { get; set; }

        /// <summary>
        /// For a line of sight: whether the destination is visible from the source.
        /// </summary>
        public bool? IsDestinationVisible
        {
            get { return Visible == null || Visible.Length == 0 ? (bool?)null : Visible[Visible.Length - 1]; }
        }
    }
}
