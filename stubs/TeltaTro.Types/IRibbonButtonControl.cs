// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A ribbon button.
    /// </summary>
    public interface IRibbonButtonControl : IControl, IRibbonItem, IImageControl, ICommandControl
    {
        /// <summary>
        /// Whether the button is shown as selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// A value the add-in keeps with the button.
        /// </summary>
        object Tag { get; set; }
    }
}
