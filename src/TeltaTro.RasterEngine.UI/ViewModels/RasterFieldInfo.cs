using System.Collections.Generic;
using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// A field of the active raster, with its bands.
    /// </summary>
    public class RasterFieldInfo
    {
        /// <summary>
        /// Names the field, its type and its bands.
        /// </summary>
        public RasterFieldInfo(string name, RasterFieldType type, IList<RasterBandInfo> bands)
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
        public IList<RasterBandInfo> Bands { get; }
    }
}
