/*
 * Opens the slope-and-aspect panel in the host's docking area, creating it once and reusing it
 * afterwards. Each run makes a new view model, sets its title, description and icon, hooks its
 * events and reads the document name of the active window. A missing panel is created, registered
 * in the shared RasterUserControlList under SlopeAspectWindow, wrapped for the add-in boundary,
 * docked and recorded as an add-in window tagged with that document name. An existing panel only
 * receives the new view model. The tab is activated last, and exceptions are logged and displayed.
 */
using System;
using System.AddIn.Pipeline;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin;
using TeltaTro.RasterEngine.UI.Common;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.Helpers;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels.Analysis;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// SlopeAndAspect Command
    /// </summary>
    /// <typeparam name="T">IRibbonButtonControl or IRibbonGalleryItem</typeparam>
    public class SlopeAspectCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="addIn"></param>
        /// <param name="teltaTroApplication"></param>
        /// <param name="ribbonButton"></param>
        public SlopeAspectCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton) :
            base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.SlopeAspectWindow)
        {
        }

        public override void Execute(object parameter)
        {
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.SlopeAspectWindow);
                // Not initialised; the out argument of TryGetValue assigns it, null when no panel
                // is registered.
                System.Windows.Controls.UserControl rasterSlopeAspectControl;
                var rasterSlopeAspectVm = new SlopeAspectViewModel();
                InValidateAddInWindowList();
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.SlopeAspectWindow, out rasterSlopeAspectControl);
                // The as-cast yields null when there is no active window or it is not an
                // IMiWindow.
                var mapWindow = MiUtility.Instance.CurrentActiveWindow as IMiWindow;
                // For example, an active window that is not an IMiWindow gives an empty name
                // rather than an exception.
                var currentfilename = mapWindow == null ? "" : mapWindow.WindowDocumentName;

                rasterSlopeAspectVm.TaskTile = Strings.ResourceManager.GetString("Ribbon_SlopeAspect");
                rasterSlopeAspectVm.TaskDescription = Strings.ResourceManager.GetString("Ribbon_SlopeAspect_TooltipDescripton");
                rasterSlopeAspectVm.TaskImageName = "SlopeAndAspect_16x16.png";
                // Handlers are hooked before the view model is attached in either branch.
                InitVmEventHandler(rasterSlopeAspectVm);
                if (rasterSlopeAspectControl == null)
                {
                    var slopeAspectControl = new SlopeAspect();
                    slopeAspectControl.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_SLOPEASPECT;
                    rasterSlopeAspectControl = slopeAspectControl;
                    var dockProp = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_SLOPEASPECT, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_SLOPEASPECT);
                    // This registration is what the lookup above finds on later runs.
                    MiProAddInBase.RasterUserControlList.Add(new System.Collections.Generic.KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(RasterAddInWindowType.SlopeAspectWindow, rasterSlopeAspectControl));
                    rasterSlopeAspectControl.DataContext = rasterSlopeAspectVm;
                    // The adapter turns the WPF control into a native-handle contract that can
                    // cross the add-in boundary, and the insulator wraps it under the window name.
                    var slopeAspectContractInsulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(rasterSlopeAspectControl)) { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_SLOPEASPECT };
                    // The document name is used only when the panel is first created; a reused
                    // panel keeps the MiWindow made then.
                    var slopeAspectMiWindow = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(slopeAspectContractInsulator, Strings.ResourceManager.GetString("WindowCaption_SlopeAspect"), dockProp), currentfilename, RasterAddInWindowType.SlopeAspectWindow, RasterAddInConstants.RASTERADDIN_WINDOWNAME_SLOPEASPECT);
                    AddIn.AddToAddinWindowList(slopeAspectMiWindow);
                }
                else
                {
                    // Only the DataContext is replaced here, and the fresh view model brings back
                    // its defaults.
                    rasterSlopeAspectControl.DataContext = rasterSlopeAspectVm;
                }
                // Runs in both branches, so a reused panel is also brought forward.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_SLOPEASPECT);
            }
            catch (Exception ex)
            {
                // Logged and shown to the user, not rethrown.
                LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
