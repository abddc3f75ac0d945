// Stand-in for the raster engine (TeltaTro.RasterEngine.Common); not the real engine. See README.md.
namespace TeltaTro.RasterEngine.Common
{
    /// <summary>
    /// The interpolation methods of the underview.
    /// </summary>
    public enum UnderviewInterpolation
    {
        NoInterpolation = 0,
        NearestNeighbor,
        Bilinear,
        LocalSpline,
        GlobalSpline
    }
}
