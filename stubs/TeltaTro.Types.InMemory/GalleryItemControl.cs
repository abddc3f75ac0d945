// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A gallery item of the in-memory host.
    /// </summary>
    public class GalleryItemControl : HostControl, IRibbonGalleryItem
    {
        /// <summary>
        /// Creates a gallery item.
        /// </summary>
        public GalleryItemControl(string name, string caption)
            : base(name, caption)
        {
        }

        /// <summary>
        /// Whether a click checks the item.
        /// </summary>
        public bool CheckOnClick { get; set; }
    }
}
