// Stand-in for the raster engine (TeltaTro.RasterEngine.Common.Events); not the real engine. See README.md.
namespace TeltaTro.RasterEngine.Common.Events
{
    /// <summary>
    /// The buttons of an engine message.
    /// </summary>
    public enum MessageUIButton
    {
        OK
    }
}
