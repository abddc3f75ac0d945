// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System.Collections.Generic;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// An open table of the in-memory host.
    /// </summary>
    public class HostTable
    {
        /// <summary>
        /// Describes an open table.
        /// </summary>
        public HostTable(string alias, string tabFile, TableKind kind, string imageFile, bool isRasterHandlerUsed)
        {
            Alias = alias;
            TabFile = tabFile;
            Kind = kind;
            ImageFile = imageFile ?? string.Empty;
            IsRasterHandlerUsed = isRasterHandlerUsed;
            Objects = new List<HostObject>();
        }

        /// <summary>
        /// The table's name in the session.
        /// </summary>
        public string Alias { get; }

        /// <summary>
        /// The .tab file.
        /// </summary>
        public string TabFile { get; }

        /// <summary>
        /// Vector, grid or raster.
        /// </summary>
        public TableKind Kind { get; }

        /// <summary>
        /// The raster or grid file behind a raster or grid table.
        /// </summary>
        public string ImageFile { get; }

        /// <summary>
        /// Whether the table is read through the raster handler.
        /// </summary>
        public bool IsRasterHandlerUsed { get; }

        /// <summary>
        /// The map objects of a vector table.
        /// </summary>
        public List<HostObject> Objects { get; }
    }
}
