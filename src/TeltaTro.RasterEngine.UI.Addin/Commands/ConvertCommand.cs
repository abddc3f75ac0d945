/*
 * Opens the Convert tool as a docked pane. Execute reads an optional flag from the command
 * parameter and builds a ConvertViewModel from it. It then either reuses the control registered
 * under RasterAddInWindowType.Convert in MiProAddInBase.RasterUserControlList or creates,
 * registers and docks a new one. The new view model is attached as DataContext on both paths, so
 * each run replaces the view model of a reused pane, and exceptions are logged and displayed.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using System;
    using Common.Logging;
    using Common.Utilities;
    using Controls.Processing;
    using TeltaTro.RasterEngine.Common.MI;
    using TeltaTro.RasterEngine.Common.Utilities.CrossPlatform;
    using TeltaTro.RasterEngine.Common.Utilities.CrossPlatform.Processing.Conversion;
    using TeltaTro.RasterEngine.OM;
    using TeltaTro.Types;
    using ViewModels.Processing;
    using UI.Resources;
    using Controls;
    using ViewModels;
    using System.Windows.Controls;
    using System.Collections.Generic;

    public class ConvertCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
    {
        public ConvertCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Convert)
        {
        }

        public override void Execute(object parameter)
        {
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.Convert);//MI_SENSE_CODE

                // The flag defaults to false. A parameter whose ToString gives "True" or "true"
                // sets it, since bool.TryParse ignores case. A null parameter or any other text
                // leaves it false, because TryParse writes false when it fails.
                bool isSelected = false;
                if (parameter != null)
                {
                    bool.TryParse(parameter.ToString(), out isSelected);
                }

                ConvertViewModel convertVm = new ConvertViewModel(isSelected);
                UserControl userControl = null;
                InValidateAddInWindowList();
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Convert,
                    out userControl);
                
                // Null means no Convert control exists yet. The block creates it, registers it
                // before docking so that later runs reuse it, and records the docked MiWindow with
                // the add-in.
                if (userControl == null)
                {
                    var rasterControl = new Controls.Processing.Convert();
                    rasterControl.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CONVERT;
                    userControl = rasterControl;
                    var dockingProperties = AddDockingProperties(
                        RasterAddInConstants.RASTERADDIN_WINDOWNAME_CONVERT, 500,
                        RasterAddInConstants.RASTERADDIN_WINDOWICON_CONVERT);

                    MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>
                        (RasterAddInWindowType.Convert, userControl));

                    var nativeHandleContractInsulator = new TeltaTro.Types.NativeHandleContractInsulator(
                        System.AddIn.Pipeline.FrameworkElementAdapters.ViewToContractAdapter(userControl))
                    {
                        Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CONVERT
                    };

                    var window =
                        new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(nativeHandleContractInsulator,
                            Strings.ResourceManager.GetString("WindowCaption_Convert"), dockingProperties), "",
                            RasterAddInWindowType.Convert, RasterAddInConstants.RASTERADDIN_WINDOWNAME_CONVERT);
                    AddIn.AddToAddinWindowList(window);
                }

                // Done after the branch, so a reused control also gets the fresh view model built
                // from this run's parameter. The title, description and icon name are set after
                // InitVmEventHandler.
                userControl.DataContext = convertVm;
                InitVmEventHandler(convertVm);
                convertVm.TaskTile = Strings.ResourceManager.GetString("Convert_Title");
                convertVm.TaskDescription = Strings.ResourceManager.GetString("Convert_Options_Description");
                convertVm.TaskImageName = "convert_16x16.png";
                // Brings the Convert pane forward whether it was just docked or was already open.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CONVERT);
            }
            catch (Exception ex)
            {
                UI.Helpers.LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
