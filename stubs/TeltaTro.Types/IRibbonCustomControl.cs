// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A ribbon or backstage control that hosts content of the add-in.
    /// </summary>
    public interface IRibbonCustomControl : IRibbonItem
    {
        /// <summary>
        /// Hosts the given content.
        /// </summary>
        void SetContent(System.AddIn.Contract.INativeHandleContract content);
    }
}
