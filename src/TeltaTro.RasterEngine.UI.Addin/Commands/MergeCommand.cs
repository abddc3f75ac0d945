/*
 * Opens the Merge tool as one docked window that is reused across clicks. Execute logs that the
 * tool was opened and builds a new MergeViewModel with its task text and icon. It also sets the
 * host main window handle as the native owner of the view model's grid file list, and then passes
 * the model to InitVmEventHandler. If no Merge control is stored, it creates a MergeRasters
 * control with extra floating-size hints, registers it and docks it; otherwise it rebinds the
 * stored control. The tab is activated at the end, and any exception is logged and displayed.
 */
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows.Controls;
using TeltaTro.RasterEngine.UI.Controls.Processing;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels.Processing;
using TeltaTro.Types;
using TeltaTro.RasterEngine.UI.Addin.Events;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.Helpers;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Merge
    /// </summary>
    public class MergeCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MergeCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Merge)
        {
        }

        /// <summary>
        /// Does not read parameter; each call starts a new merge session view model.
        /// </summary>
        public override void Execute(object parameter)
        {
            try
            {
                //Write usage to MiSense / QA log
                WriteToMiSense_ToolOpened(RasterAddInWindowType.Merge);
                // This stays null unless RasterUserControlList already holds a Merge control, and
                // null selects the creation branch.
                UserControl control = null;
                // create merge VM
                MergeViewModel model = new MergeViewModel();

                InValidateAddInWindowList();

                // if merge window exists, reactiviate
                RasterUserControlList.TryGetValue(RasterAddInWindowType.Merge, out control);

                // Resource lookups use these exact keys, including the spelling of
                // TooltipDescripton, so renaming a resource entry means changing this string too.
                model.TaskTile = Strings.ResourceManager.GetString("Ribbon_Merge");
                model.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Merge_TooltipDescripton");
                model.TaskImageName = "merge_16x16.png";
                // NativeOwner takes the host's MainHwnd. It is set before the model reaches
                // InitVmEventHandler or any control.
                model.GridFileNames.NativeOwner = TeltaTroApplication.MainHwnd;

                //Raise event to create helper docking for this VM
                InitVmEventHandler(model);

                // add only if the window doesn't already exist
                if (control == null)
                {
                    // The ControlName, docking key, insulator Name, MiWindow name and SetActiveTab
                    // argument all use the same Merge window-name constant.
                    control = new MergeRasters { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_MERGE };
                    List<KeyValuePair<string, string>> properties = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_MERGE, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_MERGE);
                    // Merge adds floating-mode size hints of 520 by 600 to the docking properties.
                    // They are passed as strings in the same key/value list that the docking
                    // manager receives.
                    properties.Add(new KeyValuePair<string, string>("DesiredWidthInFloatingMode", "520"));
                    properties.Add(new KeyValuePair<string, string>("DesiredHeightInFloatingMode", "600"));
                    // The control is registered before docking, so later calls take the rebind
                    // branch.
                    RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.Merge, control));
                    control.DataContext = model;
                    // ViewToContractAdapter turns the WPF control into an add-in contract that the
                    // host can dock across the add-in boundary.
                    NativeHandleContractInsulator insulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(control))  { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_MERGE };

                    // An empty document name is given, so the Merge window is not tied to a
                    // particular document.
                    MiWindow win = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(insulator, Strings.ResourceManager.GetString("WindowCaption_Merge"), properties), "", RasterAddInWindowType.Merge, RasterAddInConstants.RASTERADDIN_WINDOWNAME_MERGE);
                    AddIn.AddToAddinWindowList(win);
                }
                else
                {
                    // The reused control is bound to the newly built model, so earlier merge
                    // inputs are no longer shown.
                    control.DataContext = model;
                }

                // set the focus to current active window
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_MERGE);
            }
            catch (Exception ex)
            {
                // The exception is logged and shown to the user, and Execute returns normally.
                LogUtil.WriteLog(ex);
                OM.MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
