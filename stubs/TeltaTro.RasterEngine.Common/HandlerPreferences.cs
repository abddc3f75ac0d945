// Stand-in for the raster engine (TeltaTro.RasterEngine.Common); not the real engine. See README.md.
namespace TeltaTro.RasterEngine.Common
{
    /// <summary>
    /// The raster handler's preferences.
    /// </summary>
    public class HandlerPreferences
    {
        /// <summary>
        /// True when access to the underview functions is blocked.
        /// </summary>
        public bool BlockAccess { get; set; }
    }
}
