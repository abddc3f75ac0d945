/*
 * Opens the Rasterize tool panel in the host's docking area. Execute invalidates the add-in window
 * list, looks up a registered Rasterize control, and builds a new RasterizeViewModel with a title,
 * a description and an icon, whose events it wires. A missing control is created, registered in
 * RasterUserControlList, wrapped for the docking manager and docked. An existing control just gets
 * the new VM. Either way the Rasterize tab is activated, and any exception is logged and
 * displayed.
 */
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin.Extensions;
using TeltaTro.RasterEngine.UI.ViewModels.Processing;
using TeltaTro.Types;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// RasterizeCommand object.
    /// </summary>
    public class RasterizeCommand<T> : AddInCommandBase<T> where T : TeltaTro.Types.IRibbonGalleryItem
    {
        /// <summary>
        /// Constructor for RasterEngineRibbonAddin toolStrip command.
        /// </summary>
        /// <param name="addIn"></param>
        public RasterizeCommand(RasterAddIn addIn, TeltaTro.Types.ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Rasterize)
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
                WriteToMiSense_ToolOpened(RasterAddInWindowType.Rasterize);
                InValidateAddInWindowList();
                System.Windows.Controls.UserControl mainWindow;
                // mainWindow stays null when no Rasterize control is registered yet; that null is
                // what selects the create branch.
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Rasterize, out mainWindow);
                // A new VM is built on every Execute, so reopening the tool starts from fresh task
                // settings.
                var rasterVm = new RasterizeViewModel()
                {
                    TaskTile = RasterEngine.UI.Resources.Strings.ResourceManager.GetString("Ribbon_Rasterize"),
                    TaskDescription = RasterEngine.UI.Resources.Strings.ResourceManager.GetString("Ribbon_Rasterize_TooltipDescripton"),
                    TaskImageName = "rasterize_16x16.png"
                };

                // Events are wired on the VM before it is bound to any control.
                InitVmEventHandler(rasterVm);

                if (mainWindow == null)
                {
                    mainWindow =
                    new UI.Controls.Processing.Rasterize() { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_RASTERIZE };
                    var dockingProperties = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_RASTERIZE, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_RASTERIZE);
                    // The control is registered before docking, so later runs find it by its
                    // window type and reuse it.
                    MiProAddInBase.RasterUserControlList.Add(
                        new KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(
                            RasterAddInWindowType.Rasterize, mainWindow));
                    mainWindow.DataContext = rasterVm;
                    // The control is adapted to an INativeHandleContract for DockUserControl; the
                    // dock handle it returns is wrapped in a MiWindow and tracked by the add-in.
                    INativeHandleContract dockWindow = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(mainWindow))
                    {
                        Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_RASTERIZE
                    };
                    var wnd = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(dockWindow, RasterEngine.UI.Resources.Strings.ResourceManager.GetString("WindowCaption_Rasterize"), dockingProperties), "", RasterAddInWindowType.Rasterize, RasterAddInConstants.RASTERADDIN_WINDOWNAME_RASTERIZE);
                    AddIn.AddToAddinWindowList(wnd);
                }
                else
                {
                    // Reuse path: the panel keeps its docked window and only swaps in the new VM.
                    mainWindow.DataContext = rasterVm;
                }
                // Runs on both branches to bring the Rasterize tab forward.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_RASTERIZE);
            }
            catch (Exception ex)
            {
                // Failures anywhere above, docking included, are logged and shown to the user, and
                // are not rethrown.
                RasterEngine.UI.Helpers.LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
