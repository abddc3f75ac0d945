// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The docking state of a host window.
    /// </summary>
    public enum WindowDockState
    {
        Docked,
        Floating,
        Hidden
    }
}
