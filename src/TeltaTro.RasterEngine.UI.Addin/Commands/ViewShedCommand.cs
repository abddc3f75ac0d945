using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Common.Extensions;
using TeltaTro.RasterEngine.UI.ViewModels.Analysis;
using TeltaTro.Types;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using Strings = TeltaTro.RasterEngine.UI.Resources.Strings;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Docks the viewshed window. Every call creates a new view model, so reopening rebinds the
    /// control to fresh state.
    /// </summary>
    public class ViewShedCommand<T> : AddInCommandBase<T>
        where T : IRibbonGalleryItem
    {
        /// <summary>
        /// The initial constructor.
        /// </summary>
        /// <param name="addIn">The add in object</param>
        /// <param name="miApplication">The TeltaTro Application object use to interact with TeltaTro Pro</param>
        /// <param name="ribbonButton">The ribbon button used to activate the Add In Window</param>
        public ViewShedCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.ViewShed) { }

        /// <summary>
        /// Displays the Viewshed window.
        /// </summary>
        public override void Execute(object parameter)
        {
            Add();
        }


        /// <summary>
        /// Execute calls this and ignores its parameter.
        /// </summary>
        public void Add()
        {
            try
            {
            WriteToMiSense_ToolOpened(RasterAddInWindowType.ViewShed);
                // Stays null unless a control is already registered for ViewShed.
                System.Windows.Controls.UserControl userControl = null;

                // Create the viewshed view model
                var viewModel = new ViewShedViewmodel();

                // first remove any invalid handles from the list.
                InValidateAddInWindowList();

                // check to see if we already have a UserControl
                RasterUserControlList.TryGetValue(RasterAddInWindowType.ViewShed, out userControl);

                // init the view model
                viewModel.TaskTile = Strings.ResourceManager.GetString("Ribbon_ViewShed");
                // The key must match the resource name exactly. ResourceManager.GetString returns
                // null for an unknown key.
                viewModel.TaskDescription = Strings.ResourceManager.GetString("Ribbon_ViewShed_TooltipDescripton");
                viewModel.TaskImageName = "viewshed_16x16.png";
                // Wired on every call, because each call has a new view model.
                InitVmEventHandler(viewModel);

                // First open: create the control, register it, bind it and dock it. This command
                // keeps no window id.
                if (userControl == null)
                {

                    // Create a new window
                    userControl = new Controls.Analysis.ViewShed()
                    {
                        ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_VIEWSHED
                    };

                    // docking properties for the addin window
                    var settings = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_VIEWSHED,
                        500, RasterAddInConstants.RASTERADDIN_WINDOWICON_VIEWSHED);

                    // add it to the userInterface list
                    MiProAddInBase.RasterUserControlList.Add(
                        new KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(RasterAddInWindowType.ViewShed, userControl));

                    // if we don't have a UserControl set the data context to the newly created view model.
                    userControl.DataContext = viewModel;

                    // insulate the remote UI object
                    var uiObj = new Types.NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(userControl))
                    { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_VIEWSHED };

                    // create a miwindow and save the window id
                    var window = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(uiObj,
                        Strings.ResourceManager.GetString("WindowCaption_Viewshed"), settings), "", RasterAddInWindowType.ViewShed, RasterAddInConstants.RASTERADDIN_WINDOWNAME_VIEWSHED);
                    // Adds the window to the add-in's window list.
                    AddIn.AddToAddinWindowList(window);
                }
                else
                {
                    // if we already have a UserControl set the data context to the newly created view model and show it.
                    userControl.DataContext = viewModel;
                }

                // activate it
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_VIEWSHED);
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user, not rethrown.
                TeltaTro.RasterEngine.UI.Helpers.LogUtil.WriteLog(ex);
                TeltaTro.RasterEngine.OM.MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }

    }
}
