/*
 * Opens the Point Inspection tool as one docked window and reuses it on repeated clicks. Execute
 * logs that the tool was opened and builds a new PointInspectViewModel with its task title,
 * description and icon. It passes that model to InitVmEventHandler and then checks
 * RasterUserControlList for an ImagePointInspection control. A missing control is created,
 * registered, docked through the host's docking manager and added to the add-in's window list; a
 * stored one is rebound to the new model. The tab is activated in both cases, and failures are
 * logged and shown.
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
    /// Point Inspect
    /// </summary>
    public class PointInspectCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PointInspectCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.ImagePointInspection)
        {
        }

        /// <summary>
        /// Execute command
        /// </summary>
        public override void Execute(object parameter)
        {
            // The whole sequence is inside one try block, so a failure anywhere, docking included,
            // is handled by the catch at the end.
            try
            {
                //Write usage to MiSense / QA log
                WriteToMiSense_ToolOpened(RasterAddInWindowType.ImagePointInspection);

                // No initializer is needed, because TryGetValue must assign its out argument; it
                // is null when no control is stored.
                UserControl control;
                //Create PointInspectVM            
                PointInspectViewModel model = new PointInspectViewModel();

                // InValidateAddInWindowList is called before the lookup, in the same order as the
                // sibling commands.
                InValidateAddInWindowList();

                // if point inspection window exists, reactiviate
                RasterUserControlList.TryGetValue(RasterAddInWindowType.ImagePointInspection, out control);
                
                // These strings are read from resources under the current UI culture;
                // TooltipDescripton is the key's spelling as stored.
                model.TaskTile = Strings.ResourceManager.GetString("Ribbon_PointInspection");
                model.TaskDescription = Strings.ResourceManager.GetString("Ribbon_PointInspection_TooltipDescripton");
                model.TaskImageName = "pointInspection_16x16.png";

                //Raise event to create helper docking for this VM
                InitVmEventHandler(model);

                // A null result is the only signal that the window still has to be created and
                // docked.
                if (control == null)
                {
                    // ControlName uses the same window-name constant as the docking key, the
                    // insulator, the MiWindow and SetActiveTab, so keep them in step.
                    control = new PointInspect() { ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_POINTINSPECTION };
                    List<KeyValuePair<string, string>> properties = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_POINTINSPECTION, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_POINTINSPECTION);

                    // The control is registered before docking so that the next Execute finds it
                    // and does not dock a second copy.
                    RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.ImagePointInspection, control));
                    control.DataContext = model;
                    // ViewToContractAdapter converts the WPF control into a pipeline contract that
                    // the host docking manager can host across the add-in boundary.
                    NativeHandleContractInsulator insulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(control))  { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_POINTINSPECTION };

                    // The empty document name means the window is not bound to a specific
                    // document.
                    MiWindow win = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(insulator, Strings.ResourceManager.GetString("WindowCaption_PointInspection"), properties), "", RasterAddInWindowType.ImagePointInspection, RasterAddInConstants.RASTERADDIN_WINDOWNAME_POINTINSPECTION);
                    AddIn.AddToAddinWindowList(win);
                    control.DataContext = model;
                }
                else
                {
                    // The stored control receives the new model, replacing the previous inspection
                    // state.
                    control.DataContext = model;
                }

                // This runs on both branches, so a repeated click brings the existing tab to the
                // front.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_POINTINSPECTION);
            }
            catch (Exception ex)
            {
                // The exception is logged first and then displayed, and it is not rethrown.
                LogUtil.WriteLog(ex);
                OM.MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
