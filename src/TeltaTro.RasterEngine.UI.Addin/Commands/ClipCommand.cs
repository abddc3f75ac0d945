/*
 * Opens the Clip tool in a docked panel when its ribbon gallery item is run. A new ClipViewModel
 * is created on each run and labelled with its task title, description and icon. The Clip control
 * is built, cached in RasterUserControlList, wrapped, docked and registered as a MiWindow only the
 * first time; later runs rebind the cached control to the new view model. The Clip tab is then
 * made active.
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
    using RasterEngine.OM;
    using RasterEngine.OM.ApplicationServices.Events;
    using Types;
  
    public class ClipCommand<T> : AddInCommandBase<T>
        where T : IRibbonGalleryItem
    {
        public ClipCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Clip)
        {
        }

        public override void Execute(object parameter)
        {
            try
            {
                this.WriteToMiSense_ToolOpened(RasterAddInWindowType.Clip);

                UserControl control = null;

                var vm = new ClipViewModel();

                this.InValidateAddInWindowList();

                // control stays null when no Clip control has been cached, for example on the
                // first run after the add-in loads.
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Clip, out control);

                vm.TaskTile = Strings.ResourceManager.GetString("Ribbon_Clip");
                // The key is spelled "TooltipDescripton", and GetString looks it up exactly as
                // written.
                vm.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Clip_TooltipDescripton");
                vm.TaskImageName = "clip_16x16.png";

                // Handlers are attached before the view model is bound to the control in either
                // branch below.
                this.InitVmEventHandler(vm);

                if (control == null)
                {
                    control = new Clip { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CLIP };

                    var dockingProperties = this.AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CLIP, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_CLIP);

                    // This entry is what the TryGetValue above finds on the next run, which keeps
                    // a second Clip panel from being docked.
                    MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.Clip, control));

                    control.DataContext = vm;

                    // The WPF control is converted to a contract and kept in a
                    // NativeHandleContractInsulator named after the window, which DockUserControl
                    // then takes.
                    var handlerWrappedControl = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(control))
                    { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CLIP };

                    var miWindow = new MiWindow(this.TeltaTroApplication.DockingManager.DockUserControl(
                        handlerWrappedControl,
                        Strings.ResourceManager.GetString("WindowCaption_Clip"),
                        dockingProperties), "", RasterAddInWindowType.Clip, RasterAddInConstants.RASTERADDIN_WINDOWNAME_CLIP);
                    // The MiWindow built from the docked result is stored with the add-in under
                    // the Clip window type and name.
                    this.AddIn.AddToAddinWindowList(miWindow);
                }
                else
                {
                    // Only the binding changes for a cached control, so the docked window stays in
                    // place while its state resets.
                    control.DataContext = vm;
                }

                this.SetActiveTab(
                    RasterAddInConstants.RASTERADDIN_WINDOWNAME_CLIP);
            }
            catch (Exception ex)
            {
                // A failure at any step is logged and then reported through the application's
                // message display.
                LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
