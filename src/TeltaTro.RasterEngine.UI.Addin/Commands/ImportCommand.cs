/*
 * Opens the Import tool as one docked window in the host application and reuses it when it is
 * already open. Execute logs that the tool was opened and builds a new ImportViewModel. It then
 * looks up any Import control in RasterUserControlList. If there is none, it creates, registers
 * and docks an ImportAscii control; otherwise it binds the existing control to the new view model.
 * Both paths end by bringing the Import tab to the front, and any exception is logged and shown
 * rather than thrown.
 */
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels.Processing;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows.Controls;
using TeltaTro.Types;
using TeltaTro.RasterEngine.UI.Addin.Events;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.Helpers;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Import
    /// </summary>
    public class ImportCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ImportCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Import)
        {
        }

        /// <summary>
        /// Runs on every ribbon click and does not read parameter.
        /// </summary>
        public override void Execute(object parameter)
        {
            try
            {
                //Write usage to MiSense / QA log
                WriteToMiSense_ToolOpened(RasterAddInWindowType.Import);
                // control stays null unless TryGetValue finds an Import entry, and that null is
                // what selects the create-and-dock branch.
                UserControl control = null;
                // create ImportViewModel VM
                ImportViewModel model = new ImportViewModel();

                InValidateAddInWindowList();

                // if import window exists, reactiviate
                RasterUserControlList.TryGetValue(RasterAddInWindowType.Import, out control);

                // Title, description and icon are set on the view model before InitVmEventHandler
                // receives it.
                model.TaskTile = Strings.ResourceManager.GetString("Ribbon_Import");
                model.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Import_TooltipDescription");
                model.TaskImageName = "importASCII_16x16.png";

                //Raise event to create helper docking for this VM
                InitVmEventHandler(model);

                //Add only if the Window doesn't already exist
                if (control == null)
                {
                    control = new ImportAscii { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_IMPORT };
                    List<KeyValuePair<string, string>> properties = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_IMPORT, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_IMPORT);

                    // The control is registered before docking, so the next Execute finds it
                    // through TryGetValue and rebinds it instead of docking a second window.
                    RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.Import, control));
                    control.DataContext = model;
                    // ViewToContractAdapter turns the WPF control into an add-in pipeline contract
                    // so that it can be passed across the add-in boundary to the host's docking
                    // manager.
                    NativeHandleContractInsulator insulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(control))  { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_IMPORT };

                    MiWindow win = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(insulator, Strings.ResourceManager.GetString("WindowCaption_Import"),properties), "", RasterAddInWindowType.Import, RasterAddInConstants.RASTERADDIN_WINDOWNAME_IMPORT);
                    AddIn.AddToAddinWindowList(win);
                }
                else
                {
                    // A reused control gets the newly built view model, so whatever the previous
                    // Import view model held is no longer bound.
                    control.DataContext = model;
                }
                //Set the focus to current active window
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_IMPORT);
            }
            catch (Exception ex)
            {
                // The error is logged, then shown to the user, and no exception leaves Execute.
                LogUtil.WriteLog(ex);
                OM.MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
