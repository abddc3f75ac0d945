// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A layer of a map window of the in-memory host.
    /// </summary>
    public class HostLayer
    {
        /// <summary>
        /// Describes a layer showing a table.
        /// </summary>
        public HostLayer(HostTable table, bool isThematic)
        {
            Table = table;
            IsThematic = isThematic;
            IsVisible = true;
        }

        /// <summary>
        /// The table the layer shows.
        /// </summary>
        public HostTable Table { get; }

        /// <summary>
        /// Whether the layer is a thematic layer.
        /// </summary>
        public bool IsThematic { get; }

        /// <summary>
        /// Whether the layer is displayed.
        /// </summary>
        public bool IsVisible { get; set; }
    }
}
