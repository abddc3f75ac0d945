// Stand-in for the raster engine (TeltaTro.RasterEngine.Common); not the real engine. See README.md.
namespace TeltaTro.RasterEngine.Common
{
    /// <summary>
    /// The kinds of raster band.
    /// </summary>
    public enum RasterBandType
    {
        Continuous,
        Ordered
    }
}
