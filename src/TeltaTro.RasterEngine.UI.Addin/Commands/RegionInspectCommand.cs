/*
 * Opens the Region Inspection tool panel in the host's docking area. Execute creates a
 * RegionInspectViewModel, invalidates the add-in window list, and looks up a registered control of
 * this window type. It sets the VM's title, description and icon, and wires its events. Without a
 * control it creates, registers and docks one bound to the VM; with one it only replaces the
 * DataContext. The tab is then activated, and any exception is logged and reported rather than
 * propagated.
 */
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin.Extensions;
using TeltaTro.RasterEngine.UI.ViewModels.Analysis;
using TeltaTro.Types;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// RegionInspectCommand object
    /// </summary>
    public class RegionInspectCommand<T> : AddInCommandBase<T> where T : TeltaTro.Types.IRibbonGalleryItem
    {
        /// <summary>
        /// Constructor for RasterEngineRibbonAddin toolStrip command.
        /// </summary>
        /// <param name="addIn"></param>
        public RegionInspectCommand(RasterAddIn addIn, TeltaTro.Types.ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.RegionInspection)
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
                WriteToMiSense_ToolOpened(RasterAddInWindowType.RegionInspection);
                System.Windows.Controls.UserControl mainWindow;
                var regionInspectVm = new RegionInspectViewModel();
                InValidateAddInWindowList();
                // A failed lookup leaves mainWindow null, which sends execution into the create
                // branch.
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.RegionInspection, out mainWindow);

                regionInspectVm.TaskTile = RasterEngine.UI.Resources.Strings.ResourceManager.GetString("Ribbon_RegionInspection");
                regionInspectVm.TaskDescription = RasterEngine.UI.Resources.Strings.ResourceManager.GetString("Ribbon_RegionInspection_TooltipDescripton");
                regionInspectVm.TaskImageName = "regionInspection_16x16.png";

                // The VM's events are hooked up before it is attached to a control, on both paths.
                InitVmEventHandler(regionInspectVm);

                if (mainWindow == null)
                {
                    mainWindow =
                    new UI.Controls.Analysis.RegionInspect() { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_REGIONINSPECTION };
                    var dockingProperties = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_REGIONINSPECTION, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_REGIONINSPECTION);

                    // Registration under RegionInspection is what allows the next Execute to reuse
                    // this control.
                    MiProAddInBase.RasterUserControlList.Add(
                        new KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(
                            RasterAddInWindowType.RegionInspection, mainWindow));

                    mainWindow.DataContext = regionInspectVm;
                    // The control is adapted to an INativeHandleContract and handed to
                    // DockUserControl with its caption; the resulting handle is wrapped in a
                    // MiWindow and added to the add-in window list.
                    INativeHandleContract dockWindow = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(mainWindow))
                    {
                        Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_REGIONINSPECTION
                    };
                    var wnd = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(dockWindow, RasterEngine.UI.Resources.Strings.ResourceManager.GetString("WindowCaption_RegionInspection"), dockingProperties), "", RasterAddInWindowType.RegionInspection, RasterAddInConstants.RASTERADDIN_WINDOWNAME_REGIONINSPECTION);
                    AddIn.AddToAddinWindowList(wnd);
                }
                else
                {
                    // Existing panel: only the DataContext changes, so the freshly built VM
                    // replaces whatever the previous run bound.
                    mainWindow.DataContext = regionInspectVm;
                }
                // Executed on both branches to make the Region Inspection tab active.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_REGIONINSPECTION);
            }
            catch (Exception ex)
            {
                // Every exception is caught here, logged, and shown through the host's exception
                // display.
                RasterEngine.UI.Helpers.LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
