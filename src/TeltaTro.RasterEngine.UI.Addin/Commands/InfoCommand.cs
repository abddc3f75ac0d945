/*
 * Opens the raster information window as one docked panel, which is created once and rebound on
 * later calls. Execute logs that the tool was opened and reads the document name of the current
 * active IMiWindow. It builds a RasterInformationVM from the raster file names that are open at
 * that moment. If there is no Info control, it creates one, registers it, docks it and wraps it in
 * an MiWindow tagged with that document name; an existing control only receives the new view
 * model. The model is then passed to InitVmEventHandler, the Info tab is activated, and any
 * exception is logged and displayed.
 */
using System;
using TeltaTro.Types;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.Controls;
using System.AddIn.Pipeline;
using TeltaTro.RasterEngine.UI.Preferences;
using TeltaTro.RasterEngine.IO;
using TeltaTro.RasterEngine.UI.Addin.Events;
using TeltaTro.RasterEngine.UI.Helpers;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Raster Metadata Command Class
    /// </summary>
    public class InfoCommand<T> : AddInCommandBase<T> where T : IRibbonButtonControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public InfoCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Info)
        {
        }

        /// <summary>
        /// Execute Raster Metadata Information
        /// </summary>
        /// <param name="parameter">The command parameter, unused.</param>
        public override void Execute(object parameter)
        {
            try
            {
                //Write usage to MiSense / QA log
                WriteToMiSense_ToolOpened(RasterAddInWindowType.Info);

                // The null start value is replaced by TryGetValue below; it stays null only when
                // no Info control has been registered.
                UserControl control = null;

                InValidateAddInWindowList();
                
                // The as cast gives null when there is no current window or the window is not an
                // IMiWindow, and the document name then falls back to an empty string.
                IMiWindow activeWindow = MiUtility.Instance.CurrentActiveWindow as IMiWindow;
                string windowDocName = (activeWindow == null) ? string.Empty : activeWindow.WindowDocumentName;

                // create raster information window, and dock it in the application
                RasterUserControlList.TryGetValue(RasterAddInWindowType.Info, out control);

                // ToArray takes a snapshot, so the array holds only the names that are open at
                // this call; a later Execute builds a new snapshot.
                RasterInformationVM model = new RasterInformationVM(OpenedRasterFileNames.ToArray(), false, true);
                // IsInitializing is set before the model is bound to any control.
                model.IsInitializing = true;
                
                if (control == null)
                {
                    control = new RasterInfo { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_INFO };
                    List<KeyValuePair<string, string>> properties = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_INFO, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_INFO);

                    RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.Info, control));
                    control.DataContext = model;
                    NativeHandleContractInsulator insulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(control))  { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_INFO };
                    // windowDocName is stored only when the window is first created; the reuse
                    // branch does not change the name that the existing MiWindow was given.
                    MiWindow win = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(insulator, Strings.ResourceManager.GetString("WindowCaption_Info"),properties), windowDocName, RasterAddInWindowType.Info, RasterAddInConstants.RASTERADDIN_WINDOWNAME_INFO);
                    AddIn.AddToAddinWindowList(win);
                }
                else
                {
                    // A new view model replaces the old one on every call, so the displayed file
                    // list follows the latest snapshot.
                    control.DataContext = model;
                }

                //Raise event to create helper docking for this VM
                InitVmEventHandler(model);

                // This runs on both branches, so a second click brings an Info window that is
                // already docked to the front.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_INFO);
            }
            catch (Exception ex)
            {
                // Failures are logged and shown to the user, and are not rethrown to the caller.
                LogUtil.WriteLog(ex);
                OM.MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
