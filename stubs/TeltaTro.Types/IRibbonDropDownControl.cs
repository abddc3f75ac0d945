// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A ribbon drop-down holding buttons.
    /// </summary>
    public interface IRibbonDropDownControl : IControlGroup, IControl, IRibbonItem, IImageControl
    {
    }
}
