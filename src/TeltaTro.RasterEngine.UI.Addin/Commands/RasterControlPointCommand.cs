/*
 * Ribbon command that, when executed, asks the host to run menu command 413 as a MapBasic
 * statement, and that is enabled only when the active file is a supported single image.
 */
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;
using System.IO;
using System.Linq;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    // Summary:
    //     Executes command RasterControl Point.
    public class RasterControlPointCommand<T> : AddInCommandBase<T> where T : TeltaTro.Types.IRibbonButtonControl
    {
        public RasterControlPointCommand(RasterAddIn addIn, TeltaTro.Types.ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.RasterControlPoint)
        {

        }

        public override void Execute(object parameter)
        {
            var menuItemId = 413;
            // The id is formatted into the statement text, giving "Run menu command 413", which is
            // passed to RunMapBasicCommand together with true.
            var menuItemString = string.Format("Run menu command {0}", menuItemId);
            MiApplication.MiApp.RunMapBasicCommand(menuItemString, true);
        }


        public override bool CanExecute(object parameter)
        {
            var rasterName = AddInRibbon.GetActiveFileName();
            var hasOneRaster = false;

            if (!string.IsNullOrEmpty(rasterName))
            {
                // A name without an extension disables the command before the raster list is
                // searched at all.
                if (string.IsNullOrEmpty(Path.GetExtension(rasterName)))
                    return hasOneRaster;

                var raster =
                    CommonVM.GlobalRasterContainer.GlobalRasterList.FirstOrDefault(
                        x => x.FileName == rasterName);

                if (raster != null)
                {
                    // Both checks must hold: the raster with exactly this FileName must be a
                    // SingleImageItem and flagged as supported. No match leaves the result false.
                    hasOneRaster = raster.RasterImageType == Models.RasterItemType.SingleImageItem &&
                        raster.RasterItemSupported;
                }
            }
            return hasOneRaster;
        }
    }
}
