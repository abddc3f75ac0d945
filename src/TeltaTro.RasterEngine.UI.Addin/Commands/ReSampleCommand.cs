/*
 * Opens the resampling tool as a docked panel, creating it on the first run and reusing it after
 * that. Each run parses an optional master-mode flag, builds a new view model with it and sets the
 * title, description and icon. The panel lives in the shared RasterUserControlList under
 * ReSampleWindow: if absent it is created, registered, wrapped for the add-in boundary, docked and
 * listed as an add-in window; if present only its DataContext is replaced. Either way its tab is
 * activated, and any exception is logged and displayed.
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
    /// ReSample Command
    /// </summary>
    /// <typeparam name="T">IRibbonButtonControl or IRibbonGalleryItem</typeparam>
    public class ReSampleCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="addIn"></param>
        /// <param name="teltaTroApplication"></param>
        /// <param name="ribbonButton"></param>
        public ReSampleCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton) :
            base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.ReSampleWindow)
        {
        }

        public override void Execute(object parameter)
        {
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.ReSampleWindow);
                // bool.TryParse sets masterMode to false when the text does not parse, so a null
                // parameter, "1" or "yes" all give false, while "true" or "TRUE" give true.
                bool masterMode = false;
                if (parameter != null)
                {
                    bool.TryParse(parameter.ToString(), out masterMode);
                }
                System.Windows.Controls.UserControl rasterReSampleControl = null;
                // Built fresh each time, so a reused panel loses the values from its previous view
                // model.
                var rasterReSampleVm = new ReSampleViewModel(masterMode);
                InValidateAddInWindowList();
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.ReSampleWindow, out rasterReSampleControl);
                rasterReSampleVm.TaskTile = Strings.ResourceManager.GetString("Ribbon_Resample");
                rasterReSampleVm.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Resample_TooltipDescripton");
                rasterReSampleVm.TaskImageName = "resample_16x16.png";
                // Event handlers go on before the view model is attached in either branch.
                InitVmEventHandler(rasterReSampleVm);
                if (rasterReSampleControl == null)
                {
                    var reSampleControl = new ReSample();
                    reSampleControl.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_RESAMPLE;
                    rasterReSampleControl = reSampleControl;
                    var dockProp = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_RESAMPLE, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_RESAMPLE);
                    // This entry is what the TryGetValue above finds on the next run.
                    MiProAddInBase.RasterUserControlList.Add(new System.Collections.Generic.KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(RasterAddInWindowType.ReSampleWindow, rasterReSampleControl));
                    rasterReSampleControl.DataContext = rasterReSampleVm;
                    // The adapter turns the WPF control into a native-handle contract for the
                    // add-in boundary, and the insulator wraps it under the window name.
                    var reSampleContactInsulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(rasterReSampleControl)) { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_RESAMPLE };
                    // The docked window gets an empty document name and is added to the add-in's
                    // window list.
                    var resampleMiWindow = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(reSampleContactInsulator, Strings.ResourceManager.GetString("WindowCaption_Resample"), dockProp), string.Empty, RasterAddInWindowType.ReSampleWindow, RasterAddInConstants.RASTERADDIN_WINDOWNAME_RESAMPLE);
                    AddIn.AddToAddinWindowList(resampleMiWindow);
                }
                else
                {
                    // Only the DataContext is swapped, so the existing panel shows the new view
                    // model's defaults.
                    rasterReSampleControl.DataContext = rasterReSampleVm;
                }
                // Called in both branches so a reused panel is also brought forward.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_RESAMPLE);
            }
            catch (Exception ex)
            {
                // The exception is logged, then shown to the user, and not rethrown.
                LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
