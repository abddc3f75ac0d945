/*
 * Shows raster cell values at the clicked map point in a docked panel. One view model is kept in a
 * field and reused across clicks. The first click builds it from the active map's document and the
 * open file names, and records this button's tool id plus the next id as the status-bar mode tool
 * id. The panel control is created and docked once; its window id is remembered and a WindowClosed
 * handler is attached, while later clicks look the id up. Each click parses the clicked
 * coordinates, fetches cell values, clears the status-bar caption and brings the panel forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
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
    /// This command initializes the CellValue add-in window to show cell values.
    /// </summary>
    /// <typeparam name="T">T will be Desktop ICommandControl / Pro type IButtonControl</typeparam>
    public class CellValueFullModeCommand<T> : AddInCommandBase<T>
        where T : IRibbonToolButtonControl
    {
        /// <summary>
        /// Unlike the other commands, this one creates its view model once and keeps it for the
        /// life of the command, so data can survive the panel being closed.
        /// </summary>
        private CellValueVm.CellValueViewModel viewModel;
        /// <summary>
        /// -1 means no panel window id is known yet. The id is set when the panel is docked or
        /// found in the window list, and OnMiAppWindowClosed compares against it.
        /// </summary>
        private int _windowId;

        /// <summary>
        /// Initializes a new instance of the <see cref="CellValueFullModeCommand&lt;T&gt;" /> class.
        /// </summary>
        /// <param name="addIn">The add in.</param>
        /// <param name="teltaTroApplication">The map information application.</param>
        /// <param name="ribbonButton">The ribbon button.</param>
        public CellValueFullModeCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
         : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.CellValue)
        {
            _windowId = -1;
            // The ribbon button is registered with the shared enable-behavior instance at
            // construction.
            RasterToolButtonEnableBehavior.Instance.AddRibbonButton(RibbonButton as IControl);

        }

        #region IClickCommand

        /// <summary>
        /// Executes the specified parameter.
        /// for CellValueFullMode
        /// </summary>
        public override void Execute(object parameter)
        {

            UserControl child = null;
            InValidateAddInWindowList();

            WriteToMiSense_ToolOpened(RasterAddInWindowType.CellValue);

            // Get the current file name
            IMiWindow mimap = MiUtility.Instance.CurrentActiveWindow as IMiWindow;
            string currentfilename = mimap == null? "" : mimap.WindowDocumentName;
            // When no files are open and no listed window shows the active document, the map is
            // dropped, so the view model is built without a file.
            if (OpenedFileNames.Count == 0 && !MiUtility.Instance.WindowList.Any(x => x != null && x.WindowDocumentName == currentfilename))
            {
                mimap = null;
            }

            MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.CellValue, out child);

            if (viewModel == null)
            {
                // The file-based constructor is used only for a map with a non-empty document
                // name; otherwise the parameterless one is used.
                viewModel = (mimap != null && !string.IsNullOrEmpty(mimap.WindowDocumentName)) ? new CellValueVm.CellValueViewModel(mimap.WindowDocumentName, OpenedFileNames.ToArray()) : new CellValueVm.CellValueViewModel();
                viewModel.CellValueFullModeToolId = RibbonButton.ToolButtonId;
                // The full-mode and status-bar tools are taken to have consecutive ids. With this
                // button's id N, status-bar mode is N+1, matching the N-1 that the status-bar
                // command assigns for full mode.
                viewModel.CellValueStatusBarModeToolId = RibbonButton.ToolButtonId + 1;
            }

            if (child == null)
            {
                // Because the view model outlives a closed panel, its data is reset before a new
                // control is built.
                viewModel.ResetDataOnWindowClose();
                C.CellValueControl ucWindow = new C.CellValueControl();
                ucWindow.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CELLVALUE;
                child = ucWindow;
                var collection = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CELLVALUE, 390, RasterAddInConstants.RASTERADDIN_WINDOWICON_CELLVALUE);
                MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.CellValue, child));

                child.DataContext = viewModel;
                InitVmEventHandler(viewModel);
                var viewControl = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(child))
                {
                    Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CELLVALUE
                };

                var rscWrapper = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(viewControl, Strings.ResourceManager.GetString("WindowCaption_CellValue"), collection), currentfilename, RasterAddInWindowType.CellValue, RasterAddInConstants.RASTERADDIN_WINDOWNAME_CELLVALUE);
                AddIn.AddToAddinWindowList(rscWrapper);
                // Remembering the docked window's id lets the close handler recognise this
                // particular panel.
                _windowId = rscWrapper.WindowId;
                // Subscribe window closed event
                MiApplication.MiAppEvents.WindowClosed += OnMiAppWindowClosed;
            }
            else
            {
                child.DataContext = viewModel;
                InitVmEventHandler(viewModel);
                // For an existing panel, the first CellValue entry in the window list supplies the
                // id; if none matches, the previous _windowId is kept.
                foreach (IMiWindow item in MiProAddInBase.AddInWindowInfoList)
                {
                    if (item.AddInWindowType == RasterAddInWindowType.CellValue)
                    {
                        _windowId = item.WindowId;
                        break;
                    }
                }
            }

            // The first element is taken as the X coordinate and the second as Y.
            string[] result = new MiMapBasicUtility().GetClickedCoordinates();
            string xcoordinate = result[0];
            string ycoordinate = result[1];

            // IsMapClicked is true only while the coordinates are set and GetCellValues runs, and
            // is lowered afterward.
            viewModel.IsMapClicked = true;
            // Parsing uses NumberStyles.Any with the installed UI culture, so under a culture with
            // comma decimals "12,5" becomes 12.5. A string that does not parse throws, and with no
            // catch here the exception leaves Execute.
            viewModel.MapCoordinateX = double.Parse(xcoordinate, NumberStyles.Any, CultureInfo.InstalledUICulture);
            viewModel.MapCoordinateY = double.Parse(ycoordinate, NumberStyles.Any, CultureInfo.InstalledUICulture);

            // Cell values are fetched only after both coordinates are set on the view model.
            viewModel.GetCellValues(false);
            IControlGroup cellValueStatusBar = MiApplication.MiApp.StatusBar;
            // The status-bar cell value caption is cleared once the panel holds the values for
            // this click.
            cellValueStatusBar.Controls["CellValueStatus"].Caption = String.Empty;
            viewModel.IsMapClicked = false;
            // bring forward the previous instance of cell value window
            MiMapBasicUtility.SetUserControlActive(_windowId);
            // The tab is activated after the window is brought forward, so the cell value panel
            // ends up visible.
            SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CELLVALUE);
        }

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns><c>true</c> if this instance can execute the specified parameter; otherwise, <c>false</c>.</returns>
        public override bool CanExecute(object parameter)
        {
            // The tool is enabled only when at least one raster item is an MIRasterTable that is
            // marked as supported.
            if (CellValueVm.ViewModelBase.RasterItems.ToList().Exists(x => x.RasterImageType.Equals(Models.RasterItemType.MIRasterTable) && x.RasterItemSupported.Equals(true)))
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Attempt to cleanup the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMiAppWindowClosed(object sender, IWindowInfo e)
        {
            // Closes of any other window are ignored, and the subscription stays in place for
            // them.
            if (e.WindowId == _windowId)
            {
                // Cursor tracking is stopped before the data is reset, so no further updates reach
                // the cleared view model.
                viewModel.TrackCursor = false;
                viewModel.ResetData();
                // cannot use the ResetControl due to it will cause crash upon reopen
                IControlGroup cellValueStatusBar = MiApplication.MiApp.StatusBar;
                // The status-bar caption is cleared here as well, so no stale value remains after
                // the panel closes.
                cellValueStatusBar.Controls["CellValueStatus"].Caption = String.Empty;

                // Unsubscribe window closed event
                MiApplication.MiAppEvents.WindowClosed -= OnMiAppWindowClosed;
            }
        }
    }
}
