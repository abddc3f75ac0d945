// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
namespace TeltaTro.Types
{
    /// <summary>
    /// A ribbon gallery of command items in groups.
    /// </summary>
    public interface IRibbonGalleryControl : IControl, IRibbonItem, IImageControl
    {
        /// <summary>
        /// The groups of the gallery.
        /// </summary>
        IRibbonGalleryGroupCollection Groups { get; }

        /// <summary>
        /// Adds a filter to the gallery menu.
        /// </summary>
        void AddFilter(string filterCaption);

        /// <summary>
        /// Whether the items show inside the ribbon.
        /// </summary>
        bool Inline { set; }

        /// <summary>
        /// Whether the menu icon bar is shown.
        /// </summary>
        bool IsMenuIconBarEnabled { set; }

        /// <summary>
        /// Whether the user may rearrange the items.
        /// </summary>
        bool IsManipulationEnabled { set; }

        /// <summary>
        /// The border colour.
        /// </summary>
        string BorderBrush { set; }

        /// <summary>
        /// The height in the ribbon.
        /// </summary>
        double Height { set; }

        /// <summary>
        /// The width of an item.
        /// </summary>
        double ItemWidth { set; }

        /// <summary>
        /// The height of an item.
        /// </summary>
        double ItemHeight { set; }

        /// <summary>
        /// The height of the opened gallery.
        /// </summary>
        double ExpandHeight { set; }

        /// <summary>
        /// The width of the opened gallery.
        /// </summary>
        double ExpandWidth { set; }
    }
}
