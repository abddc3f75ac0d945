/*
 * Shows the display-settings template panel for a view model that the caller supplies in the
 * command parameter. Execute logs that the tool was opened and looks up any
 * DisplaySettingsTemplate control. If none is stored, it creates a DisplaySettingsTemplateControl,
 * registers it and docks it under the custom-templates caption. It then binds the caller's model,
 * passes it to InitVmEventHandler, fills in its task title, description and icon, and activates
 * the tab. CanExecute always allows the command, and any exception is logged and shown.
 */
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows.Controls;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.ViewModels.InputOutput;
using TeltaTro.RasterEngine.UI.ViewModels.Rendering;
using TeltaTro.RasterEngine.UI.Facades;
using TeltaTro.Types;
using TeltaTro.RasterEngine.UI.Addin.Events;
using TeltaTro.RasterEngine.UI.Helpers;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Command to load a Display Template / Elevation Template
    /// </summary>
    public class LoadDisplayTemplateCommand<T> : AddInCommandBase<T> where T : ICommandControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LoadDisplayTemplateCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.DisplaySettingsTemplate)
        {
        }

        /// <summary>
        /// parameter carries the view model to display; this command does not build one.
        /// </summary>
        public override void Execute(object parameter)
        {
            try
            {
                //Write usage to MiSense / QA log
                WriteToMiSense_ToolOpened(RasterAddInWindowType.DisplaySettingsTemplate);

                // InValidateAddInWindowList is called before the lookup, as in the other commands
                // in this folder.
                InValidateAddInWindowList();
                UserControl control = null;

                // At most one template control is kept, keyed by
                // RasterAddInWindowType.DisplaySettingsTemplate.
                RasterUserControlList.TryGetValue(RasterAddInWindowType.DisplaySettingsTemplate, out control);

                // The as cast gives null for any parameter that is not a DisplaySettingsViewModel.
                DisplaySettingsViewModel model = parameter as DisplaySettingsViewModel;

                if (control == null)
                {
                    // The trailing comma in the initializer is valid C# and has no effect.
                    control = new DisplaySettingsTemplateControl {ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_TEMPLATE_RENDER,};
                    // The icon is given as a literal file name rather than an icon constant, and
                    // it is the same file later set as TaskImageName.
                    List<KeyValuePair<string, string>> properties = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_TEMPLATE_RENDER, 500, "pastestyle_32x32.png");
                    // The control is registered before docking so that a second call takes the
                    // reuse path and does not dock a duplicate.
                    RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.DisplaySettingsTemplate, control));

                    // ViewToContractAdapter wraps the WPF control as a pipeline contract so that
                    // the host's docking manager can host it across the add-in boundary.
                    NativeHandleContractInsulator insulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(control))  { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_TEMPLATE_RENDER };
                    // The caption comes from the DisplaySettings_CustomTemplates resource, and the
                    // document name is empty.
                    MiWindow win = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(insulator, Strings.ResourceManager.GetString("DisplaySettings_CustomTemplates"), properties), string.Empty, RasterAddInWindowType.DisplaySettingsTemplate, RasterAddInConstants.RASTERADDIN_WINDOWNAME_TEMPLATE_RENDER);
                    AddIn.AddToAddinWindowList(win);
                }
                // The binding sits after the if, so a new control and a reused control are both
                // bound by this one assignment.
                control.DataContext = model;

                //Raise event to create helper docking for this VM
                InitVmEventHandler(model);
                
                // Title, description and icon are assigned after InitVmEventHandler has been
                // called with the model.
                model.TaskTile = Strings.ResourceManager.GetString("Ribbon_SaveDisplaySettings");
                model.TaskDescription = Strings.ResourceManager.GetString("Ribbon_SaveDisplaySettings_TooltipText");
                model.TaskImageName = "pastestyle_32x32.png";

                // Activation runs on every call, so the template tab is brought to the front even
                // when it was already docked.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_TEMPLATE_RENDER);
            }
            catch (Exception ex)
            {
                // Errors are logged, then displayed, and are not passed on to the caller.
                LogUtil.WriteLog(ex);
                OM.MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }

        /// <summary>
        /// Returns true for any parameter, so the command is never disabled by its argument.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return true;
        }
    }
}
