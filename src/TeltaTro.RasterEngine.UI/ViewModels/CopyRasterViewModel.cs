using System.IO;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The Copy dialog: copies a raster and its companion files.
    /// </summary>
    public class CopyRasterViewModel : CommonDialogViewModel
    {
        /// <summary>
        /// Lists the open rasters.
        /// </summary>
        public CopyRasterViewModel()
            : base(Resources.Strings.CopyRaster_SaveAs)
        {
        }

        /// <summary>
        /// The name (or path) the copy is saved as.
        /// </summary>
        public string TargetFileName { get; set; }

        /// <inheritdoc />
        protected override string Operate(RasterFileDetail detail)
        {
            return string.IsNullOrEmpty(TargetFileName) ? null : Transfer(detail.RasterItem.RasterItemFullName, TargetFileName, (from, to) => File.Copy(from, to));
        }
    }
}
