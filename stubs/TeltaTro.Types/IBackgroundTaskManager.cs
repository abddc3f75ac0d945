// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// Runs the add-in's tasks in the host.
    /// </summary>
    public interface IBackgroundTaskManager
    {
        /// <summary>
        /// Runs a task, in parallel with others when <paramref name="parallel"/> is true; answers its id.
        /// </summary>
        int AddTask(IBackgroundTaskTracker tracker, bool parallel);
    }
}
