// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// Content of the add-in that the host docks or hosts.
    /// </summary>
    public interface INativeHandleContract : System.AddIn.Contract.INativeHandleContract
    {
    }
}
