using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Common;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;
using Strings = TeltaTro.RasterEngine.UI.Resources.Strings;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{

    /// <summary>
    /// Docks the temporal render window. The view model is created together with the control and
    /// bound again on later opens.
    /// </summary>
    public class TemporalRenderCommand<T>: AddInCommandBase<T> where T : IRibbonButtonControl
    {
        #region Private Variables

        /// <summary>
        /// The instance whose animation is stopped when this window closes.
        /// </summary>
        TemporalRenderViewModel viewModel;
        /// <summary>
        /// Id of the window docked here. Close events for any other window are ignored.
        /// </summary>
        int _windowId;

        #endregion 

        /// <summary>
        /// The initial constructor.
        /// </summary>
        /// <param name="addIn">The add in object</param>
        /// <param name="miApplication">The TeltaTro Application object use to interact with TeltaTro Pro</param>
        /// <param name="ribbonButton">The ribbon button used to activate the Add In Window</param>
        public TemporalRenderCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.TemporalRender)
        {
        }

        /// <summary>
        /// Displays the Time  Analysis window.
        /// </summary>
        public override void Execute(object parameter)
        {

            UserControl userControl = null;
            // first remove any invalid handles from the list.
            InValidateAddInWindowList();

            // check to see if we already have a UserControl
            RasterUserControlList.TryGetValue(RasterAddInWindowType.TemporalRender, out userControl);
            if (userControl == null)
            {

                viewModel = new TemporalRenderViewModel();
                InitVmEventHandler(viewModel);

                // Create a new window
                userControl = new Controls.TemporalRender
                {
                    ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_TEMPORALRENDER
                };

                // docking properties for the dock manager
                var settings = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_TEMPORALRENDER, 500,
                    RasterAddInConstants.RASTERADDIN_WINDOWICON_TEMPORALRENDER);

                // add it to the userInterface list
                MiProAddInBase.RasterUserControlList.Add(
                    new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.TemporalRender, userControl));

                // set the data context to the view model
                userControl.DataContext = viewModel;

                // insulate the remote UI object
                var uiObj =
                    new TeltaTro.Types.NativeHandleContractInsulator(
                        FrameworkElementAdapters.ViewToContractAdapter(userControl))
                    { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_TEMPORALRENDER };

                // create a miwindow and save the window id
                var window =
                    new MiWindow(
                        TeltaTroApplication.DockingManager.DockUserControl(uiObj,
                            Resources.Strings.ResourceManager.GetString("WindowCaption_TemporalAnalysis"), settings), "",
                        RasterAddInWindowType.TemporalRender, RasterAddInConstants.RASTERADDIN_WINDOWNAME_TEMPORALRENDER);

                AddIn.AddToAddinWindowList(window);
                _windowId = window.WindowId;
                // Subscribed only when the window is created. The handler removes itself once this
                // window closes.
                MiApplication.MiAppEvents.WindowClosed += MiAppEvents_WindowClosed; 

            }

            else
            {
                userControl.DataContext = viewModel;
            }

            // activate it
            SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_TEMPORALRENDER);
        }

        private void MiAppEvents_WindowClosed(object sender, IWindowInfo e)
        {
            WindowClosedOrHidden(e.WindowId);
        }

        /// <summary>
        /// Closing another window does nothing. For this window, any running animation is stopped
        /// before the close handler is detached.
        /// </summary>
        private void WindowClosedOrHidden(int windowId)
        {
            if (_windowId != windowId)
                return;

            // Null only if this instance never created the view model.
            if (viewModel != null)
                viewModel.StopAnimation();
            MiApplication.MiAppEvents.WindowClosed -= MiAppEvents_WindowClosed;
        }
    }
}
