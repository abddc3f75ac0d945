using System.Collections.Generic;
using System.Linq;
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.IO;

namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// A raster open in the host.
    /// </summary>
    public class RasterItem
    {
        /// <summary>
        /// Describes the raster of a file, with the name of its table.
        /// </summary>
        public RasterItem(string fullName, string alias, string description)
        {
            RasterItemFullName = fullName;
            Alias = alias;
            Description = description;
            RasterItemSupported = Raster.IsSupported(fullName);
        }

        /// <summary>
        /// The raster file.
        /// </summary>
        public string RasterItemFullName { get; }

        /// <summary>
        /// The name of its table in the host.
        /// </summary>
        public string Alias { get; }

        /// <summary>
        /// A description of the raster.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// The kind of raster.
        /// </summary>
        public RasterItemType RasterImageType { get; set; }

        /// <summary>
        /// Whether the host reads it through the raster handler.
        /// </summary>
        public bool IsRasterHandlerUsed { get; set; }

        /// <summary>
        /// Whether the raster engine can read the file.
        /// </summary>
        public bool RasterItemSupported { get; }

        /// <summary>
        /// The type of each field of the raster by field number; null when the engine cannot read it.
        /// </summary>
        public Dictionary<int, RasterFieldType> GetRasterItemFieldTypes()
        {
            if (!RasterItemSupported)
            {
                return null;
            }

            IList<RasterField> fields = Raster.Open(RasterItemFullName).Fields;
            return Enumerable.Range(0, fields.Count).ToDictionary(i => i, i => fields[i].Type);
        }
    }
}
