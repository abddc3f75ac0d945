// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A control the host shows in its ribbon, backstage or status bar.
    /// The WPF values (Visibility, alignments) are taken as object, so that the stand-in also loads without WPF.
    /// </summary>
    public interface ITeltaTroControl
    {
        /// <summary>
        /// The name the control was created with.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The text shown on the control.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Whether the control can be used.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Whether the control is shown.
        /// </summary>
        object Visibility { set; }

        /// <summary>
        /// The width of the control.
        /// </summary>
        double Width { set; }

        /// <summary>
        /// The horizontal alignment of the control.
        /// </summary>
        object HorizontalAlignment { set; }

        /// <summary>
        /// The vertical alignment of the control.
        /// </summary>
        object VerticalAlignment { set; }

        /// <summary>
        /// The help context the host opens for the control.
        /// </summary>
        object ContextHelpIdentifier { set; }

        /// <summary>
        /// Whether the control may be added to the quick access toolbar.
        /// </summary>
        bool IsQatItem { set; }
    }
}
