// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The tabs of the host's backstage.
    /// </summary>
    public enum BackStageTabs
    {
        About,
        Options
    }
}
