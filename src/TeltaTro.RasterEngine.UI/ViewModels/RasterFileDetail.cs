using System.IO;
using TeltaTro.RasterEngine.UI.Models;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// A row of the Copy, Rename and Delete dialogs: an open raster and, for renaming, its new name.
    /// </summary>
    public class RasterFileDetail
    {
        /// <summary>
        /// Describes the raster.
        /// </summary>
        public RasterFileDetail(RasterItem rasterItem)
        {
            RasterItem = rasterItem;
            TargetName = FileName;
        }

        /// <summary>
        /// The raster.
        /// </summary>
        public RasterItem RasterItem { get; }

        /// <summary>
        /// The name of the raster file.
        /// </summary>
        public string FileName
        {
            get { return Path.GetFileName(RasterItem.RasterItemFullName); }
        }

        /// <summary>
        /// The folder of the raster file.
        /// </summary>
        public string Folder
        {
            get { return Path.GetDirectoryName(RasterItem.RasterItemFullName); }
        }

        /// <summary>
        /// The name the file is renamed to (in its folder).
        /// </summary>
        public string TargetName { get; set; }
    }
}
