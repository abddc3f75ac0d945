// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// The kinds of open table; the numbers are those TableInfo(t, 3) answers.
    /// </summary>
    public enum TableKind
    {
        Vector = 0,
        Grid = 2,
        Raster = 4
    }
}
