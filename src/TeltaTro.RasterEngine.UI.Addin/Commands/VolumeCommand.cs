using System;
using System.Collections.Generic;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Common.Extensions;
using TeltaTro.RasterEngine.UI.Helpers;
using TeltaTro.RasterEngine.UI.ViewModels.Analysis;
using TeltaTro.Types;
using Strings = TeltaTro.RasterEngine.UI.Resources.Strings;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Show the Volume control on the right dock.
    /// </summary>
    public class VolumeCommand<T> : AddInCommandBase<T>
        where T : IRibbonGalleryItem
    {
        public VolumeCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
        : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Volume)
        {
        }


        /// <summary>
        /// Every run creates a new VolumeViewModel. An already docked control is rebound to it, so
        /// a reopened window starts from new view model state.
        /// </summary>
        public override void Execute(object parameter)
        {
            try
            {
            // log to mi sense.
            WriteToMiSense_ToolOpened(RasterAddInWindowType.Volume);

                // Stays null unless a control is already registered for Volume.
                System.Windows.Controls.UserControl userControl = null;
                var viewModel = new VolumeViewModel();

            // first remove any invalid handles from the list.
            InValidateAddInWindowList();

            // check to see if we already have a UserControl
            RasterUserControlList.TryGetValue(
                RasterAddInWindowType.Volume,
                out userControl);

            // init the view model
            viewModel.TaskTile = Strings.ResourceManager.GetString("Ribbon_Volume");
            viewModel.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Volume_TooltipDescription");
            viewModel.TaskImageName = "volume_16x16.png";
            // Needed on every run, because the view model is new each time.
            InitVmEventHandler(viewModel);

            // First open: create the control, register it so later runs reuse it instead of
            // docking another, bind it and dock it.
            if (userControl == null)
            {


                // Create a new window
                userControl = new Controls.Analysis.Volume()
                {
                    ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_VOLUME
                };

                // docking properties for the addin window
                var settings = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_VOLUME,
                    500, RasterAddInConstants.RASTERADDIN_WINDOWICON_VOLUME);

                // add it to the userInterface list
                MiProAddInBase.RasterUserControlList.Add(
                    new KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(RasterAddInWindowType.Volume, userControl));

                // if we don't have a UserControl set the data context to the newly created view model.
                userControl.DataContext = viewModel;

                // insulate the remote UI object
                var uiObj = new Types.NativeHandleContractInsulator(System.AddIn.Pipeline.FrameworkElementAdapters.ViewToContractAdapter(userControl)) {Name =  RasterAddInConstants.RASTERADDIN_WINDOWNAME_VOLUME };

                // create a miwindow and save the window id
                var window = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(uiObj, Strings.ResourceManager.GetString("WindowCaption_Volume"), settings), "", RasterAddInWindowType.Volume, RasterAddInConstants.RASTERADDIN_WINDOWNAME_VOLUME);

                // Adds the window to the add-in's window list.
                AddIn.AddToAddinWindowList(window);
            }
            else
            {
                // if we already have a UserControl set the data context to the newly created view model and show it.
                userControl.DataContext = viewModel;
            }

            // activate the correct tab
            SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_VOLUME);
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user, not rethrown.
                LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
