// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A tab of the backstage.
    /// </summary>
    public interface IBackStageTabItem
    {
        /// <summary>
        /// The sections of the tab.
        /// </summary>
        IControlCollection Controls { get; }
    }
}
