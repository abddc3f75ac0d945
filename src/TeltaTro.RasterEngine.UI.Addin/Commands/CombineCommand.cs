/*
 * Opens the Combine tool in a docked panel when its ribbon gallery item is run. The order differs
 * from the sibling commands. The Combine control is found in or added to RasterUserControlList
 * first. The fresh CombineViewModel is then bound, its handlers are hooked and its task labels are
 * set. Binding happens once after the branch, so a new control and a cached one get the same
 * treatment.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using System;
    using System.AddIn.Pipeline;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using RasterEngine.UI.Controls.Processing;
    using RasterEngine.UI.Helpers;
    using RasterEngine.UI.Resources;
    using RasterEngine.UI.ViewModels.Processing;
    using RasterEngine.UI.ViewModels;
    using RasterEngine.OM;
    using RasterEngine.OM.ApplicationServices.Events;
    using Types;

    public class CombineCommand<T> : AddInCommandBase<T>
        where T : IRibbonGalleryItem
    {
        public CombineCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Combine)
        {
        }

        public override void Execute(object parameter)
        {
            try
            {
                this.WriteToMiSense_ToolOpened(RasterAddInWindowType.Combine);

                UserControl control = null;
                
                var vm = new CombineViewModel();
                
                this.InValidateAddInWindowList();

                // A null result means no Combine control is cached yet, and the block below
                // creates and docks one.
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Combine, out control);

                if (control == null)
                {
                    control = new Combine { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_COMBINE };

                    var dockingProperties = this.AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_COMBINE, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_COMBINE);

                    // Caching the control before docking means a later run finds it and skips this
                    // block.
                    MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.Combine, control));

                    // The control is exposed as a contract and kept in a
                    // NativeHandleContractInsulator named after the window; the docking manager
                    // takes that wrapper.
                    var handlerWrappedControl = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(control))
                    { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_COMBINE };

                    var miWindow = new MiWindow(this.TeltaTroApplication.DockingManager.DockUserControl(
                        handlerWrappedControl,
                        Strings.ResourceManager.GetString("WindowCaption_Combine"),
                        dockingProperties), "", RasterAddInWindowType.Combine, RasterAddInConstants.RASTERADDIN_WINDOWNAME_COMBINE);
                    this.AddIn.AddToAddinWindowList(miWindow);
                }

                // The binding runs for both new and cached controls, because this branch has no
                // else case.
                control.DataContext = vm;

                // Handlers are attached after the view model is already the control's DataContext.
                this.InitVmEventHandler(vm);

                // These labels are set after binding, so the control sees the view model before
                // its title, description and icon are filled in.
                vm.TaskTile = Strings.ResourceManager.GetString("Ribbon_Combine");
                vm.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Combine_TooltipDescripton");
                vm.TaskImageName = "combine_16x16.png";

                this.SetActiveTab(
                    RasterAddInConstants.RASTERADDIN_WINDOWNAME_COMBINE);
            }
            catch (Exception ex)
            {
                // Any exception is logged and displayed, and it does not propagate further.
                LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }

}
