/*
 * Opens the Align tool in a docked panel when its ribbon gallery item is run. Execute looks up a
 * control cached by window type in the shared RasterUserControlList. On first use it builds the
 * AlignRaster control, caches it, wraps it for the host through a contract adapter, docks it with
 * the application's docking manager and registers the resulting MiWindow with the add-in. Every
 * run binds a fresh AlignRasterViewModel and then brings the Align tab to the front.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using System;
    using System.AddIn.Pipeline;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using RasterEngine.UI.Controls;
    using RasterEngine.UI.Helpers;
    using RasterEngine.UI.Resources;
    using RasterEngine.UI.ViewModels.Analysis;
    using RasterEngine.OM;
    using RasterEngine.OM.ApplicationServices.Events;
    using Types;

    public class AlignRasterCommand<T> : AddInCommandBase<T>
        where T : IRibbonGalleryItem
    {
        public AlignRasterCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Align)
        {
        }

        public override void Execute(object parameter)
        {
            try
            {
                this.WriteToMiSense_ToolOpened(RasterAddInWindowType.Align);
                UserControl control = null;
                var vm = new AlignRasterViewModel();

                this.InValidateAddInWindowList();

                // TryGetValue leaves control null when nothing is cached for Align yet, and that
                // null selects the create-and-dock branch below.
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Align, out control);

                vm.TaskTile = Strings.ResourceManager.GetString("Ribbon_Align");
                vm.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Align_TooltipDescription");
                vm.TaskImageName = "align_16x16.png";

                // Event handlers are hooked before the view model is bound in either branch.
                this.InitVmEventHandler(vm);

                if (control == null)
                {
                    control = new AlignRaster { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_ALIGN };

                    var dockingProperties = this.AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_ALIGN, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_ALIGN);

                    // Caching under RasterAddInWindowType.Align makes later runs take the else
                    // branch, so the panel is docked only once.
                    MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.Align, control));

                    control.DataContext = vm;

                    // The control has to be exposed as a contract and kept in a
                    // NativeHandleContractInsulator before the host's docking manager can accept
                    // it; the insulator carries the same window name as the control.
                    var handlerWrappedControl = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(control))
                    { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_ALIGN };

                    var miWindow = new MiWindow(this.TeltaTroApplication.DockingManager.DockUserControl(
                        handlerWrappedControl,
                        Strings.ResourceManager.GetString("WindowCaption_Align"),
                        dockingProperties), "", RasterAddInWindowType.Align, RasterAddInConstants.RASTERADDIN_WINDOWNAME_ALIGN);
                    this.AddIn.AddToAddinWindowList(miWindow);
                }
                else
                {
                    // For a reused control only the DataContext changes, so inputs from an earlier
                    // run are replaced by the new view model's defaults.
                    control.DataContext = vm;
                }

                this.SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_ALIGN);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and then shown to the user, so Execute never lets one
                // escape to the ribbon.
                LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }

}
