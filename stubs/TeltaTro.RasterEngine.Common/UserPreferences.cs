// Stand-in for the raster engine (TeltaTro.RasterEngine.Common); not the real engine. See README.md.
namespace TeltaTro.RasterEngine.Common
{
    /// <summary>
    /// The engine's user preferences.
    /// </summary>
    public class UserPreferences
    {
        /// <summary>
        /// The raster handler's preferences.
        /// </summary>
        public HandlerPreferences Handler { get; } = new HandlerPreferences();

        /// <summary>
        /// The general preferences.
        /// </summary>
        public CommonPreferences Common { get; } = new CommonPreferences();
    }
}
