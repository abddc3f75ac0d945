// Stand-in for the raster engine (TeltaTro.RasterEngine.Common); not the real engine. See README.md.
namespace TeltaTro.RasterEngine.Common
{
    /// <summary>
    /// The kinds of raster field.
    /// </summary>
    public enum RasterFieldType
    {
        Continuous,
        Thematic,
        Multiband,
        Classified,
        BitValueMask
    }
}
