using System.IO;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The Delete dialog: deletes rasters with their companion files.
    /// </summary>
    public class DeleteRasterViewModel : CommonDialogViewModel
    {
        /// <summary>
        /// Lists the open rasters.
        /// </summary>
        public DeleteRasterViewModel()
            : base(Resources.Strings.DeleteRaster_Title)
        {
        }

        /// <inheritdoc />
        protected override string Operate(RasterFileDetail detail)
        {
            foreach (string file in CompanionFiles(detail.RasterItem.RasterItemFullName))
            {
                File.Delete(file);
            }

            return null;
        }
    }
}
