/*
 * Ribbon split-button command for the cell value tool: construction registers the button with the
 * shared enable behavior, and the command can run only when some listed raster item is a supported
 * raster. Running it logs the tool opening and makes the child tool named by the full-control
 * constant the current custom tool.
 */
using System.Linq;
using TeltaTro.RasterEngine.UI.Controls.CellValue;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;
using TeltaTro.RasterEngine.OM;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    public class CellValueSplitButtonCommand<T> : AddInCommandBase<T> where T : IRibbonSplitControl
    {
        public CellValueSplitButtonCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.CellValueControl)
        {
            RasterToolButtonEnableBehavior.Instance.AddRibbonButton(RibbonButton);
        }
        public override bool CanExecute(object parameter)
        {
            return ViewModelBase.RasterItems.ToList().Exists(x => x.RasterImageType.Equals(Models.RasterItemType.Raster) && x.RasterItemSupported.Equals(true));
        }
        public override void Execute(object parameter)
        {
            WriteToMiSense_ToolOpened(RasterAddInWindowType.CellValueFullControl);
            // If no child control has that name, no tool is activated.
            var tool = ((IControlGroup)RibbonButton).Controls.Where(control => control.Name.Equals(Constant.CommandCellValueFullControl)).Cast<IRibbonToolButtonControl>().FirstOrDefault();
            if (tool != null)
            {
                TeltaTroApplication.SetCurrentCustomTool(tool.ToolButtonId);
            }
        }
    }
}
