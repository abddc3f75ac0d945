// Stand-in for the raster engine (TeltaTro.RasterEngine.Common); not the real engine. See README.md.
namespace TeltaTro.RasterEngine.Common
{
    /// <summary>
    /// The ways a grid is created from its inputs.
    /// </summary>
    public enum GridCreationMethodTypes
    {
        SingleFile,
        MultiFile
    }
}
