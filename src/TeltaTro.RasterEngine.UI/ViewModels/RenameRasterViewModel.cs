using System.IO;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The Rename dialog: renames each raster whose new name differs, with its companion files.
    /// </summary>
    public class RenameRasterViewModel : CommonDialogViewModel
    {
        /// <summary>
        /// Lists the open rasters.
        /// </summary>
        public RenameRasterViewModel()
            : base(Resources.Strings.RenameRaster_Title)
        {
        }

        /// <inheritdoc />
        protected override string Operate(RasterFileDetail detail)
        {
            return string.IsNullOrEmpty(detail.TargetName) || detail.TargetName == detail.FileName
                ? null
                : Transfer(detail.RasterItem.RasterItemFullName, detail.TargetName, File.Move);
        }
    }
}
