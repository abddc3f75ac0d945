// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System.Windows.Input;

namespace TeltaTro.Types
{
    /// <summary>
    /// A command as the host holds it; the add-in's command stays reachable by a cast to <see cref="ICommand"/>.
    /// </summary>
    public interface ICommandContract : ICommand
    {
    }
}
