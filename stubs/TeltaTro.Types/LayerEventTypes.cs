// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// What happened to a layer of a map window.
    /// </summary>
    public enum LayerEventTypes
    {
        Added,
        Removed,
        Unloaded
    }
}
