/*
 * Opens the Line Inspection tool as one docked window and reuses it on later calls. Execute logs
 * that the tool was opened and builds a new LineInspectViewModel with its task title, description
 * and icon. It hands that model to InitVmEventHandler and then looks at RasterUserControlList. If
 * no LineInspection control is stored, a LineInspect control is created, registered, docked
 * through the host's docking manager and added to the add-in's window list. If one is stored, it
 * is bound to the new model. The tab is activated in both cases, and any error is logged and
 * shown.
 */
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows.Controls;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.ViewModels.Analysis;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.Controls.Analysis;
using TeltaTro.Types;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.Addin.Events;
using TeltaTro.RasterEngine.UI.Helpers;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Line Inspect Dockable Window
    /// </summary>
    public class LineInspectCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LineInspectCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.LineInspection)
        {
        }

        /// <summary>
        /// Execute Window
        /// </summary>
        public override void Execute(object parameter)
        {
            // Every step below is inside this try block, so a failure at any point, including
            // during docking, ends up in the catch at the bottom.
            try
            {
                //Write usage to MiSense / QA log
                WriteToMiSense_ToolOpened(RasterAddInWindowType.LineInspection);

                // No initial value is needed, because the language requires TryGetValue to assign
                // its out argument; it is null when the key is missing.
                UserControl control;
                //Create LineInspectVM            
                LineInspectViewModel model = new LineInspectViewModel();

                InValidateAddInWindowList();

                // The window type is the key, so there is at most one LineInspection control per
                // add-in instance.
                RasterUserControlList.TryGetValue(RasterAddInWindowType.LineInspection, out control);
                
                // These strings come from the resource manager and take on the current UI culture.
                model.TaskTile = Strings.ResourceManager.GetString("Ribbon_LineInspection");
                model.TaskDescription = Strings.ResourceManager.GetString("Ribbon_LineInspection_TooltipDescripton");
                model.TaskImageName = "LineStatistics_16x16.png";

                //Raise event to create helper docking for this VM
                InitVmEventHandler(model);

                // The null check is the only test for whether a window already exists; a stored
                // control is never checked further.
                if (control == null)
                {
                    control = new LineInspect { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_LINEINSPECTION };
                    List<KeyValuePair<string, string>> properties = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_LINEINSPECTION, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_LINEINSPECTION);

                    // The control is registered before docking so that later calls find it through
                    // TryGetValue.
                    RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.LineInspection, control));
                    control.DataContext = model;
                    // The insulator carries the same window-name constant that is used for
                    // ControlName, the docking properties and SetActiveTab, so these should be
                    // changed together.
                    NativeHandleContractInsulator insulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(control))  { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_LINEINSPECTION };
                    // The empty string is passed as the MiWindow document name, so this window is
                    // not tied to any map document.
                    MiWindow win = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(insulator, Strings.ResourceManager.GetString("WindowCaption_LineInspection"), properties), "", RasterAddInWindowType.LineInspection, RasterAddInConstants.RASTERADDIN_WINDOWNAME_LINEINSPECTION);
                    AddIn.AddToAddinWindowList(win);
                    control.DataContext = model;
                }
                else
                {
                    // Rebinding to the new model drops the state of the earlier inspection view
                    // model from the control.
                    control.DataContext = model;
                }

                // This is reached on both branches, so a repeated click brings the existing tab to
                // the front.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_LINEINSPECTION);
            }
            catch (Exception ex)
            {
                // The exception is written to the log before it is displayed, and Execute then
                // returns normally.
                LogUtil.WriteLog(ex);
                OM.MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
