/*
 * Opens the Raster Processor tool panel in the host's docking area. Each Execute builds a fresh
 * RasterProcessorVM with a title, a description and an icon, and wires its events. The first time,
 * it creates, registers and docks the control; after that, it swaps the new VM into the existing
 * control. The shared RasterUserControlList, keyed by window type, is what lets later runs find
 * and reuse the control. Exceptions are logged and shown to the user rather than escaping the
 * command.
 */
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin.Extensions;
using TeltaTro.RasterEngine.UI.ViewModels.Utilities;
using TeltaTro.Types;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// RasterProcessorCommand object
    /// </summary>
    public class RasterProcessorCommand<T> : AddInCommandBase<T> where T : TeltaTro.Types.IRibbonGalleryItem
    {
        /// <summary>
        /// Constructor for RasterEngineRibbonAddin toolStrip command.
        /// </summary>
        /// <param name="addIn"></param>
        public RasterProcessorCommand(RasterAddIn addIn, TeltaTro.Types.ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.RasterProcessor)
        {

        }

        /// <summary>
        /// Called when this command is executed.  Will launch the AddIn's main windows or activate it if it is already open.
        /// </summary>
        /// <param name="parameter">Not used</param>
        public override void Execute(object parameter)
        {
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.RasterProcessor);
                System.Windows.Controls.UserControl mainWindow = null;
                var rasterProcessorVm = new RasterProcessorVM();
                InValidateAddInWindowList();
                // TryGetValue leaves mainWindow null when no Raster Processor control is
                // registered, which selects the create branch below.
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.RasterProcessor, out mainWindow);
                rasterProcessorVm.TaskTile = RasterEngine.UI.Resources.Strings.ResourceManager.GetString("Ribbon_RasterProcessor");
                rasterProcessorVm.TaskDescription = RasterEngine.UI.Resources.Strings.ResourceManager.GetString("Ribbon_RasterProcessor_TooltipDescription");
                rasterProcessorVm.TaskImageName = "rasterprocessor_16x16.png";

                // VM events are wired before the VM is attached to any control, on both branches.
                InitVmEventHandler(rasterProcessorVm);

                if (mainWindow == null)
                {
                    mainWindow =
                    new UI.Controls.Utilities.RasterProcessor() { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_RASTERPROCESSOR };
                    var dockingProperties = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_RASTERPROCESSOR, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_RASTERPROCESSOR);

                    // Registering the control under its window type is what makes the next Execute
                    // take the reuse branch instead of creating a second panel.
                    MiProAddInBase.RasterUserControlList.Add(
                        new KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(
                            RasterAddInWindowType.RasterProcessor, mainWindow));

                    mainWindow.DataContext = rasterProcessorVm;
                    // The WPF control is adapted to an INativeHandleContract, the form passed to
                    // the docking manager's DockUserControl; the returned dock handle is wrapped
                    // in a MiWindow and added to the add-in's window list.
                    INativeHandleContract dockWindow = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(mainWindow))
                    {
                        Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_RASTERPROCESSOR
                    };
                    var wnd = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(dockWindow, RasterEngine.UI.Resources.Strings.ResourceManager.GetString("WindowCaption_RasterProcessor"), dockingProperties), "", RasterAddInWindowType.RasterProcessor, RasterAddInConstants.RASTERADDIN_WINDOWNAME_RASTERPROCESSOR);
                    AddIn.AddToAddinWindowList(wnd);
                }
                else
                {
                    // Reuse path: the docked control stays in place and only receives the new VM,
                    // so state held by the previous VM is no longer bound to the panel.
                    mainWindow.DataContext = rasterProcessorVm;
                }
                // Runs on both branches so the Raster Processor tab is made the active one.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_RASTERPROCESSOR);
            }
            catch (Exception ex)
            {
                // Any failure, including one during docking, is logged and then shown through the
                // host's exception display; nothing is rethrown.
                RasterEngine.UI.Helpers.LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
