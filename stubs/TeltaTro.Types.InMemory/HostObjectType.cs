// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// The kinds of map object; the numbers are those ObjectInfo answers.
    /// </summary>
    public enum HostObjectType
    {
        Line = 1,
        Polygon = 2
    }
}
