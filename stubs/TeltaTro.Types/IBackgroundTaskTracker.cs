// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A task the host's task manager runs.
    /// </summary>
    public interface IBackgroundTaskTracker
    {
        /// <summary>
        /// Runs the task.
        /// </summary>
        void Run();
    }
}
