/*
 * Opens the reprojection tool as a docked panel, creating the panel on the first run and reusing
 * it on later runs. Each run builds a fresh view model, fills in its title, description and icon,
 * hooks its events and attaches it. The panel is kept in the shared RasterUserControlList under
 * its window type, so a later run finds it and only swaps the DataContext. A new panel is wrapped
 * for the add-in boundary, docked through the host's DockingManager and recorded in the add-in
 * window list, then its tab is activated. Execute forwards to Add.
 */
using System;
using System.AddIn.Pipeline;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin;
using TeltaTro.RasterEngine.UI.Common;
using TeltaTro.RasterEngine.UI.Controls.Processing;
using TeltaTro.RasterEngine.UI.Helpers;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels.Processing;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Reproject Command
    /// </summary>
    /// <typeparam name="T">IRibbonButtonControl or IRibbonGalleryItem</typeparam>
    public class ReProjectCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="addIn"></param>
        /// <param name="teltaTroApplication"></param>
        /// <param name="ribbonButton"></param>
        public ReProjectCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton) :
            base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.ReprojectWindow)
        {
        }

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="parameter"></param>
        public void Add(object parameter)
        {
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.ReprojectWindow);
                // bool.TryParse leaves masterMode false when the parameter is null and when its
                // text is not "True" or "False" (case-insensitive), so "1" or "yes" gives false.
                bool masterMode = false;
                if (parameter != null)
                {
                    bool.TryParse(parameter.ToString(), out masterMode);
                }
                System.Windows.Controls.UserControl rasterreprojectControl = null;
                // A new view model is made on every run, so values entered in an earlier run are
                // not carried into a reused panel.
                var rasterReprojectVm = new ReprojectViewmodel(masterMode);
                InValidateAddInWindowList();
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.ReprojectWindow, out rasterreprojectControl);
                rasterReprojectVm.TaskTile = Strings.ResourceManager.GetString("Ribbon_Reproject");
                rasterReprojectVm.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Reproject_TooltipDescripton");
                rasterReprojectVm.TaskImageName = "reproject_16x16.png";
                // Handlers are hooked before the view model is attached in either branch below.
                InitVmEventHandler(rasterReprojectVm);
                if (rasterreprojectControl == null)
                {
                    var reprojectControl = new Reproject();
                    reprojectControl.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_REPROJECT;
                    rasterreprojectControl = reprojectControl;
                    var dockProp = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_REPROJECT, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_REPROJECT);
                    // Registering under ReprojectWindow is what lets the TryGetValue above find
                    // this panel next time and take the else branch.
                    MiProAddInBase.RasterUserControlList.Add(new System.Collections.Generic.KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(RasterAddInWindowType.ReprojectWindow, rasterreprojectControl));
                    rasterreprojectControl.DataContext = rasterReprojectVm;
                    // ViewToContractAdapter turns the WPF control into a native-handle contract
                    // that can cross the add-in boundary, and the insulator wraps that contract
                    // under the window name.
                    var reProjectContactInsulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(rasterreprojectControl)) { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_REPROJECT };
                    // The docked result is wrapped in an MiWindow with an empty document name and
                    // added to the add-in's window list.
                    var reProjectMiWindow = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(reProjectContactInsulator, Strings.ResourceManager.GetString("WindowCaption_Reproject"), dockProp), string.Empty, RasterAddInWindowType.ReprojectWindow, RasterAddInConstants.RASTERADDIN_WINDOWNAME_REPROJECT);
                    AddIn.AddToAddinWindowList(reProjectMiWindow);
                }
                else
                {
                    // For an existing panel only the DataContext changes, so it shows the new view
                    // model's defaults and master mode.
                    rasterreprojectControl.DataContext = rasterReprojectVm;
                }
                // Runs in both branches, so a reused panel is brought forward as well as a new
                // one.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_REPROJECT);
            }
            catch (Exception ex)
            {
                // Failures are logged and shown to the user, not rethrown, so the caller never
                // sees them.
                LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }

        public override void Execute(object parameter)
        {
            // Add is public, so it can also be called directly with the same parameter.
            this.Add(parameter);
        }
    }
}
