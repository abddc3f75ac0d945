// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A control that runs a command when it is used.
    /// </summary>
    public interface ICommandControl
    {
        /// <summary>
        /// The command the control runs.
        /// </summary>
        ICommandContract Command { get; set; }

        /// <summary>
        /// The parameter handed to the command.
        /// </summary>
        object CommandParameter { get; set; }
    }
}
