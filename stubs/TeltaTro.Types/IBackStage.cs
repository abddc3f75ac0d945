// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The host's backstage.
    /// </summary>
    public interface IBackStage
    {
        /// <summary>
        /// The tab of that kind.
        /// </summary>
        IBackStageTabItem GetBackStageTab(BackStageTabs tab);

        /// <summary>
        /// The options tab, or null.
        /// </summary>
        IBackStageOptionTab GetBackStageOptionTab();
    }
}
