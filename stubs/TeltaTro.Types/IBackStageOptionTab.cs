// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The options tab of the backstage.
    /// </summary>
    public interface IBackStageOptionTab
    {
        /// <summary>
        /// Adds an option control to an option group, creating the group when needed.
        /// </summary>
        ITeltaTroControl AddOption(string groupName, string name, string caption, string description, ControlType type);

        /// <summary>
        /// Removes an option control from its group.
        /// </summary>
        void RemoveOption(ITeltaTroControl control, string groupName);
    }
}
