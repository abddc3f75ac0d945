using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Common.Extensions;
using TeltaTro.RasterEngine.UI.Helpers;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels.WarpImage;
using TeltaTro.Types;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using Controls;
    using Controls.Warp;

    /// <summary>
    /// Show the WarpImage control on the right dock.
    /// </summary>
    public class WarpImageCommand<T> : AddInCommandBase<T>
        where T : IRibbonGalleryItem
    {
        public WarpImageCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
        : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.WarpImage)
        {
        }

        /// <summary>
        /// Every run creates a new WarpImageVM. An existing docked control is rebound to it, so a
        /// reopened window starts from new view model state.
        /// </summary>
        public override void Execute(object parameter)
        {
            try
            {

            // log to mi sense.
            WriteToMiSense_ToolOpened(RasterAddInWindowType.WarpImage);

                // Stays null unless a control is already registered for WarpImage.
                System.Windows.Controls.UserControl userControl = null;

                // Create the WarpImageVM
                var viewModel = new WarpImageVM();

            // first remove any invalid handles from the list.
            InValidateAddInWindowList();

            // check to see if we already have a UserControl
            RasterUserControlList.TryGetValue(RasterAddInWindowType.WarpImage, out userControl);

            // init the view model
            viewModel.TaskTile = Strings.ResourceManager.GetString("Ribbon_WarpImage");
            // The description comes from the generated resource property instead of a key lookup.
            viewModel.TaskDescription = Strings.Ribbon_WarpImage_TooltipDescription;
            viewModel.TaskImageName = "warpimage_16x16.png";
            // Wired on every run, because the view model is new each time.
            InitVmEventHandler(viewModel);

            // First open: create, register, bind and dock. Later runs take the else branch.
            if (userControl == null)
            {

                // Create a new window
                userControl = new WarpImageControl
                {
                    ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_WARPIMAGE
                };

                // docking properties for the addin window
                var settings = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_WARPIMAGE, 500,
                    RasterAddInConstants.RASTERADDIN_WINDOWICON_WARPIMAGE);

                // add it to the userInterface list
                MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType,
                    System.Windows.Controls.UserControl>(RasterAddInWindowType.WarpImage, userControl));

                // if we don't have a UserControl set the data context to the newly created view model.
                userControl.DataContext = viewModel;

                // insulate the remote UI object
                var uiObj = new Types.NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(userControl))
                { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_WARPIMAGE };

                // create a miwindow and save the window id
                var window = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(uiObj, Strings.ResourceManager.GetString("WindowCaption_WarpImage"), settings), "", RasterAddInWindowType.WarpImage, RasterAddInConstants.RASTERADDIN_WINDOWNAME_WARPIMAGE);

                AddIn.AddToAddinWindowList(window);
            }
            else
            {
                // if we already have a UserControl set the data context to the newly created view model and show it.
                userControl.DataContext = viewModel;
            }

            // activate it
            SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_WARPIMAGE);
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
