/*
 * Opens the Polygonise tool in a docked panel when its ribbon gallery item is run. Each run builds
 * a PolygoniseViewModel with its title, description and icon and hooks its handlers. The
 * Polygonise control is created, cached in RasterUserControlList, wrapped, docked and registered
 * as a MiWindow only when no cached control exists. In that case it is bound to the new view
 * model. Finally the Polygonise tab is activated, and errors are logged and shown.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using System;
    using System.AddIn.Pipeline;
    using System.Collections.Generic;
    using RasterEngine.UI.Controls.Analysis;
    using RasterEngine.UI.Helpers;
    using RasterEngine.UI.Resources;
    using RasterEngine.UI.ViewModels.Analysis;
    using RasterEngine.OM;
    using RasterEngine.OM.ApplicationServices.Events;
    using Types;

    public class PolygoniseCommand<T> : AddInCommandBase<T>
        where T : IRibbonGalleryItem
    {
        public PolygoniseCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Polygonise)
        {
        }

        public override void Execute(object parameter)
        {
            try
            {
                this.WriteToMiSense_ToolOpened(RasterAddInWindowType.Polygonise);
                // No initializer is needed here, because TryGetValue always assigns control,
                // setting it to null when nothing is cached.
                System.Windows.Controls.UserControl control;
                var vm = new PolygoniseViewModel();

                this.InValidateAddInWindowList();

                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Polygonise, out control);

                vm.TaskTile = Strings.ResourceManager.GetString("Ribbon_Polygonise");
                // The key is spelled "TooltipDescripton", which is exactly what GetString looks
                // up.
                vm.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Polygonise_TooltipDescripton");
                vm.TaskImageName = "polygonise_16x16.png";

                this.InitVmEventHandler(vm);

                if (control == null)
                {
                    control = new Polygonise { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_POLYGONISE };

                    var dockingProperties = this.AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_POLYGONISE, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_POLYGONISE);

                    // Once this entry is added, later runs take the cached path and do not dock a
                    // second Polygonise window.
                    MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(RasterAddInWindowType.Polygonise, control));

                    // The new control is bound here before it is wrapped and docked.
                    control.DataContext = vm;

                    // A contract adapter inside a NativeHandleContractInsulator is the form the
                    // docking manager accepts; it is named after the window.
                    var handlerWrappedControl = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(control))
                    { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_POLYGONISE };

                    var miWindow = new MiWindow(this.TeltaTroApplication.DockingManager.DockUserControl(
                        handlerWrappedControl,
                        Strings.ResourceManager.GetString("WindowCaption_Polygonise"),
                        dockingProperties), "", RasterAddInWindowType.Polygonise, RasterAddInConstants.RASTERADDIN_WINDOWNAME_POLYGONISE);
                    // The docked window is recorded with the add-in under the Polygonise window
                    // type and name.
                    this.AddIn.AddToAddinWindowList(miWindow);
                }

                this.InitVmEventHandler(vm);

                this.SetActiveTab(
                    RasterAddInConstants.RASTERADDIN_WINDOWNAME_POLYGONISE);
            }
            catch (Exception ex)
            {
                // Errors from any step above are written to the log and then shown to the user.
                LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
