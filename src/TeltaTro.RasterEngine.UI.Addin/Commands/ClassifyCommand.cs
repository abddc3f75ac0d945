/*
 * Opens the classify panel. Each click builds a new ClassifiedViewModel, gives it a task title,
 * description and image name taken from resources, and wires its event handlers. The Classified
 * control is created, registered in the shared control list and docked only once; later clicks
 * assign the new view model to the existing control. Any failure is logged and shown to the user.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TeltaTro.Types;
using C = TeltaTro.RasterEngine.UI.Controls;
using ClassifyVm = TeltaTro.RasterEngine.UI.ViewModels.Analysis;
using System.Windows.Controls;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Resources;
using System.AddIn.Pipeline;
using TeltaTro.RasterEngine.UI.Helpers;
using static TeltaTro.RasterEngine.OM.MiApplication;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// classify command
    /// </summary>
    /// <typeparam name="T">The ribbon gallery item type.</typeparam>
    public class ClassifyCommand<T> : AddInCommandBase<T>
        where T : IRibbonGalleryItem
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ClassifyCommand&lt;T&gt;" /> class.
        /// </summary>
        /// <param name="addIn">The add in.</param>
        /// <param name="teltaTroApplication">The map information application.</param>
        /// <param name="ribbonButton">The ribbon button.</param>
        public ClassifyCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
         : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Classify)
        {

        }


        public override void Execute(object parameter)
        {
            // Exceptions from view model setup, resource lookup or docking are caught, logged and
            // displayed, so none leave Execute.
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.Classify);
                UserControl child = null;
                // The view model is created before the lookup, so every click starts from fresh
                // state whether or not the control exists.
                ClassifyVm.ClassifiedViewModel reClassifyViewModel = new ClassifyVm.ClassifiedViewModel();
                InValidateAddInWindowList();
                // A null child means no classify control has been registered yet, which selects
                // the creation branch.
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Classify, out child);

                reClassifyViewModel.TaskTile = Strings.ResourceManager.GetString("Ribbon_Classified");
                reClassifyViewModel.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Classify_TooltipDescripton");
                // The image is named by file name only; no path is attached here.
                reClassifyViewModel.TaskImageName = "classifyReclassify_16x16.png";

                InitVmEventHandler(reClassifyViewModel);
                if (child == null)
                {
                    C.Analysis.Classified ucReclassify = new C.Analysis.Classified();
                    ucReclassify.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CLASSIFY;
                    child = ucReclassify;

                    // The docking properties use a width of 500 and the classify window icon.
                    var collection = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CLASSIFY, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_CLASSIFY);

                    // The control is registered before docking so that later clicks reuse it
                    // through TryGetValue.
                    MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.Classify, child));

                    child.DataContext = reClassifyViewModel;
                    var viewControl = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(child))
                    {
                        Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CLASSIFY
                    };

                    // The window wrapper gets an empty document name, so the classify panel is not
                    // tied to any file.
                    var rscWrapper = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(viewControl, Strings.ResourceManager.GetString("WindowCaption_Classify"), collection), "", RasterAddInWindowType.Classify, RasterAddInConstants.RASTERADDIN_WINDOWNAME_CLASSIFY);

                    AddIn.AddToAddinWindowList(rscWrapper);
                }
                else
                {
                    // A reused panel only gets the new view model; nothing is re-docked or
                    // re-registered.
                    child.DataContext = reClassifyViewModel;
                }

                // The classify tab is brought to the front in both branches.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CLASSIFY);
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex);
                ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
