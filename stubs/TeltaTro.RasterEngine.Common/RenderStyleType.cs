// Stand-in for the raster engine (TeltaTro.RasterEngine.Common); not the real engine. See README.md.
namespace TeltaTro.RasterEngine.Common
{
    /// <summary>
    /// The ways a raster is displayed.
    /// </summary>
    public enum RenderStyleType : int
    {
        Pseudocolor = 0,
        Multiband = 1,
        Classified = 2
    }
}
