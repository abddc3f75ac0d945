// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The kinds of host window; the MapBasic expression WindowInfo(w, 3) answers the number.
    /// </summary>
    public enum WindowType
    {
        Map = 1,
        Mapper = Map,
        ResultsView = 2,
        RasterRibbonTool = 3
    }
}
