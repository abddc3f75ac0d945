using System;
using System.Linq;
using TeltaTro.Types;
using C = TeltaTro.RasterEngine.UI.Controls;
using CellValueVm = TeltaTro.RasterEngine.UI.ViewModels;
using System.Windows.Controls;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Resources;
using System.AddIn.Pipeline;
using System.Globalization;
using System.Windows;
using TeltaTro.RasterEngine.UI.Helpers;
using static TeltaTro.RasterEngine.OM.MiApplication;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// This command initializes the CellValue add-in window to show cell values in Statusbar.
    /// </summary>
    /// <typeparam name="T">T will be Desktop ICommandControl / Pro type IButtonControl</typeparam>
    public class CellValueStatusbarModeCommand<T> : AddInCommandBase<T>
        where T : IRibbonToolButtonControl
    {
        /// <summary>
        /// This is the docked cell value control's view model when one exists, so both modes share
        /// the same instance.
        /// </summary>
        private CellValueVm.CellValueViewModel viewModel;        

        /// <summary>
        /// Initializes a new instance of the <see cref="CellValueStatusbarModeCommand&lt;T&gt;" /> class.
        /// </summary>
        /// <param name="addIn">The add in.</param>
        /// <param name="teltaTroApplication">The map information application.</param>
        /// <param name="ribbonButton">The ribbon button.</param>
        public CellValueStatusbarModeCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
         : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.CellValue)
        {
            RasterToolButtonEnableBehavior.Instance.AddRibbonButton(RibbonButton as IControl);
        }

        #region IClickCommand
        /// <summary>
        /// Executes this instance for CellValueStatusbar.
        /// </summary>
        public override void Execute(object parameter)
        {
            InValidateAddInWindowList();
            UserControl child = null;
            // The control may be missing. In that case child?.DataContext leaves viewModel null,
            // and a new one is built below.
            MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.CellValue, out child);

            viewModel = (CellValueVm.CellValueViewModel)child?.DataContext;
            if (child != null)
            {
                var existCVWindow = MiProAddInBase.AddInWindowInfoList.FirstOrDefault(item => item.Name == RasterAddInConstants.RASTERADDIN_WINDOWNAME_CELLVALUE);
                if (existCVWindow != null)
                {
                    // The full-mode window is hidden rather than closed, so its control and view
                    // model stay available for reuse.
                    MiMapBasicUtility.HideUserControl(existCVWindow.WindowId);
                }
            }

            // Get the current file name
            IMiWindow mimap = MiUtility.Instance.CurrentActiveWindow as IMiWindow;
            string currentfilename = mimap == null ? "" : mimap.WindowDocumentName;
            // With no opened files and no window showing the active document, the view model is
            // built without a document.
            if (OpenedFileNames.Count == 0 && !MiUtility.Instance.WindowList.Any(x => x != null && x.WindowDocumentName == currentfilename))
            {
                mimap = null;
            }

            if (viewModel == null)
            {
                viewModel = (mimap != null && !string.IsNullOrEmpty(mimap.WindowDocumentName)) ? new CellValueVm.CellValueViewModel(mimap.WindowDocumentName, OpenedFileNames.ToArray()) : new CellValueVm.CellValueViewModel();
                viewModel.CellValueStatusBarModeToolId = RibbonButton.ToolButtonId;
                // This is the inverse of the full-mode rule: the status-bar id minus one. For
                // example, 121 gives 120.
                viewModel.CellValueFullModeToolId = RibbonButton.ToolButtonId - 1;
            }

            string[] result = new MiMapBasicUtility().GetClickedCoordinates();
            string xcoordinate = result[0];
            string ycoordinate = result[1];

            viewModel.IsMapClicked = true;
            // Parsing uses the installed UI culture with NumberStyles.Any, as in full mode.
            viewModel.MapCoordinateX = double.Parse(xcoordinate, NumberStyles.Any, CultureInfo.InstalledUICulture);
            viewModel.MapCoordinateY = double.Parse(ycoordinate, NumberStyles.Any, CultureInfo.InstalledUICulture);
            viewModel.GetCellValueInfoRandom(false);
            viewModel.IsMapClicked = false;
        }

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns><c>true</c> if this instance can execute the specified parameter; otherwise, <c>false</c>.</returns>
        public override bool CanExecute(object parameter)
        {
            // The enable rule is the same as full mode: at least one supported raster table item
            // must be loaded.
            if (CellValueVm.ViewModelBase.RasterItems.ToList().Exists(x => x.RasterImageType.Equals(Models.RasterItemType.MIRasterTable) && x.RasterItemSupported.Equals(true)))
            {
                return true;
            }
            return false;
        }
        #endregion

    }
}
