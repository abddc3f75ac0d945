// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// The MapBasic application the host runs for an add-in.
    /// </summary>
    public interface IMapBasicApplication
    {
        /// <summary>
        /// Calls a subroutine of the application.
        /// </summary>
        void CallMapBasicSubroutine(string subroutineName, params string[] args);
    }
}
