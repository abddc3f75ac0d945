// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A gallery group of the in-memory host.
    /// </summary>
    public class GalleryGroupControl : HostControlGroup, IRibbonGalleryGroup
    {
        /// <summary>
        /// Creates a gallery group.
        /// </summary>
        public GalleryGroupControl(InMemoryTeltaTroPro host, string name, string caption)
            : base(host, name, caption)
        {
        }

        /// <summary>
        /// The gallery filters that show the group.
        /// </summary>
        public int[] FilterIndex { get; set; }
    }
}
