/*
 * Opens the render-to-file panel in the host's docking area, creating it once and reusing it after
 * that. Each run makes a new view model, sets its title, description and icon and hooks its
 * events. The panel is looked up in the shared RasterUserControlList under RenderToFileWindow; a
 * missing panel is created, registered there, wrapped for the add-in boundary, docked and recorded
 * as an add-in window, while an existing one only gets the new view model as its DataContext. The
 * panel's tab is then activated, and errors are logged and displayed.
 */
using System;
using System.AddIn.Pipeline;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin;
using TeltaTro.RasterEngine.UI.Common;
using TeltaTro.RasterEngine.UI.Controls.Utilities;
using TeltaTro.RasterEngine.UI.Helpers;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels.Utilities;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Render To File Command
    /// </summary>
    /// <typeparam name="T">IRibbonButtonControl or IRibbonGalleryItem</typeparam>
    public class RenderToFileCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="addIn"></param>
        /// <param name="teltaTroApplication"></param>
        /// <param name="ribbonButton"></param>
        public RenderToFileCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton) :
            base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.RenderToFileWindow)
        {
        }

        public override void Execute(object parameter)
        {
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.RenderToFileWindow);
                // Set to null here; TryGetValue also leaves it null when no panel is registered.
                System.Windows.Controls.UserControl rasterRenderToFiles = null;
                // The view model takes no arguments and the command parameter is not read, so this
                // tool has no mode flag.
                var rasterRenderToFilesVm = new RenderToFileVM();
                InValidateAddInWindowList();
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.RenderToFileWindow, out rasterRenderToFiles);
                rasterRenderToFilesVm.TaskTile = Strings.ResourceManager.GetString("Ribbon_RenderToFile");
                rasterRenderToFilesVm.TaskDescription = Strings.ResourceManager.GetString("Ribbon_RenderToFile_TooltipDescription");
                rasterRenderToFilesVm.TaskImageName = "exportToASCII_16x16.png";
                // Events are hooked before the view model is attached, in both branches.
                InitVmEventHandler(rasterRenderToFilesVm);
                if (rasterRenderToFiles == null)
                {
                    var renderToFileControl = new RenderToFile();
                    renderToFileControl.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_RENDERTOFILE;
                    rasterRenderToFiles = renderToFileControl;
                    var dockProp = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_RENDERTOFILE, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_RENDERTOFILE);
                    // Registering the panel under RenderToFileWindow lets the lookup above find it
                    // on the next run.
                    MiProAddInBase.RasterUserControlList.Add(new System.Collections.Generic.KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(RasterAddInWindowType.RenderToFileWindow, rasterRenderToFiles));
                    rasterRenderToFiles.DataContext = rasterRenderToFilesVm;
                    // The adapter turns the WPF control into a native-handle contract for the
                    // add-in boundary, and the insulator wraps it under the window name.
                    var renderToFilesContractInsulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(rasterRenderToFiles)) { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_RENDERTOFILE };
                    // The docked window is recorded with an empty document name.
                    var RenderToFileMiWindow = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(renderToFilesContractInsulator, Strings.ResourceManager.GetString("WindowCaption_RenderToFile"), dockProp), string.Empty, RasterAddInWindowType.RenderToFileWindow, RasterAddInConstants.RASTERADDIN_WINDOWNAME_RENDERTOFILE);
                    AddIn.AddToAddinWindowList(RenderToFileMiWindow);
                }
                else
                {
                    // Reuse only swaps the DataContext, so earlier values are replaced by the new
                    // view model's defaults.
                    rasterRenderToFiles.DataContext = rasterRenderToFilesVm;
                }
                // Runs in both branches, bringing a reused panel forward as well.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_RENDERTOFILE);
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user; nothing is rethrown to the caller.
                LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
