using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// A band of the active raster's field.
    /// </summary>
    public class RasterBandInfo
    {
        /// <summary>
        /// Names the band and its type.
        /// </summary>
        public RasterBandInfo(string name, RasterBandType bandType)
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
