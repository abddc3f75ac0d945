// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A window of the host.
    /// </summary>
    public interface IWindowInfo
    {
        /// <summary>
        /// The id of the window.
        /// </summary>
        int WindowId { get; }

        /// <summary>
        /// The kind of window.
        /// </summary>
        WindowType WindowType { get; }
    }
}
