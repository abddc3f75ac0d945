// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System.Collections.Generic;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A gallery of the in-memory host.
    /// </summary>
    public class GalleryControl : HostControl, IRibbonGalleryControl
    {
        /// <summary>
        /// Creates a gallery.
        /// </summary>
        public GalleryControl(InMemoryTeltaTroPro host, string name, string caption)
            : base(name, caption)
        {
            Groups = new ControlCollection(host, (groupName, groupCaption) => new GalleryGroupControl(host, groupName, groupCaption));
            Filters = new List<string>();
        }

        /// <summary>
        /// The groups of the gallery.
        /// </summary>
        public ControlCollection Groups { get; }

        IRibbonGalleryGroupCollection IRibbonGalleryControl.Groups
        {
            get { return Groups; }
        }

        /// <summary>
        /// The filters of the gallery menu.
        /// </summary>
        public List<string> Filters { get; }

        /// <summary>
        /// Adds a filter to the gallery menu.
        /// </summary>
        public void AddFilter(string filterCaption)
        {
            Filters.Add(filterCaption);
        }

        /// <summary>
        /// Whether the items show inside the ribbon.
        /// </summary>
        public bool Inline { get; set; }

        /// <summary>
        /// Whether the menu icon bar is shown.
        /// </summary>
        public bool IsMenuIconBarEnabled { get; set; }

        /// <summary>
        /// Whether the user may rearrange the items.
        /// </summary>
        public bool IsManipulationEnabled { get; set; }

        /// <summary>
        /// The border colour.
        /// </summary>
        public string BorderBrush { get; set; }

        /// <summary>
        /// The height in the ribbon.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// The width of an item.
        /// </summary>
        public double ItemWidth { get; set; }

        /// <summary>
        /// The height of an item.
        /// </summary>
        public double ItemHeight { get; set; }

        /// <summary>
        /// The height of the opened gallery.
        /// </summary>
        public double ExpandHeight { get; set; }

        /// <summary>
        /// The width of the opened gallery.
        /// </summary>
        public double ExpandWidth { get; set; }
    }
}
