using System.Collections.Generic;
using System.Linq;
using TeltaTro.RasterEngine.IO;
using TeltaTro.RasterEngine.UI.Models;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// A raster open in the host, with its fields as the raster engine reads them.
    /// </summary>
    public class GlobalRasterItem
    {
        private List<RasterFieldViewModel> _fieldList;

        /// <summary>
        /// Describes the raster of a file.
        /// </summary>
        public GlobalRasterItem(string fileName, RasterItemType rasterImageType)
        {
            FileName = fileName;
            RasterImageType = rasterImageType;
            RasterItemSupported = Raster.IsSupported(fileName);
        }

        /// <summary>
        /// The raster file.
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// The kind of raster.
        /// </summary>
        public RasterItemType RasterImageType { get; }

        /// <summary>
        /// Whether the raster engine can read the file.
        /// </summary>
        public bool RasterItemSupported { get; }

        /// <summary>
        /// The fields of the raster (none when the engine cannot read it).
        /// </summary>
        public List<RasterFieldViewModel> FieldList
        {
            get
            {
                return _fieldList ?? (_fieldList = RasterItemSupported
                    ? Raster.Open(FileName).Fields.Select(x => new RasterFieldViewModel(x.Name, x.Type)).ToList()
                    : new List<RasterFieldViewModel>());
            }
        }
    }
}
