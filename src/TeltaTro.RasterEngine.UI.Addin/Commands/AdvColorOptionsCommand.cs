/*
 * Opens or refreshes a docked color-settings panel for the raster file that is active when the
 * ribbon button is clicked. Each Execute builds a new color view model for that file. On the first
 * run it creates the ColorTool control, registers it in the shared RasterUserControlList under the
 * ColorTool window type, docks it and adds its window wrapper to the add-in's window list. On
 * later runs it only hands the existing control the new view model. CanExecute asks the color view
 * model whether color settings can apply to the active table's image, and the ViewModelChanged
 * handler re-wires each replacement view model the same way.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TeltaTro.Types;
using C = TeltaTro.RasterEngine.UI.Controls;
using ColorVm = TeltaTro.RasterEngine.UI.ViewModels;
using System.Windows.Controls;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Controls;
using System.AddIn.Pipeline;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.Helpers;
using static TeltaTro.RasterEngine.OM.MiApplication;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Initialize an advance color option tool
    /// </summary>
    /// <typeparam name="T">T will be Desktop ICommandControl / Pro type IButtonControl</typeparam>
    public class  AdvColorOptionsCommand<T>: AddInCommandBase<T> where T : ICommandControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvColorOptionsCommand&lt;T&gt;" /> class.
        /// </summary>
        /// <param name="addIn">The add in.</param>
        /// <param name="teltaTroApplication">The map information application.</param>
        /// <param name="ribbonButton">The ribbon button.</param>
        public AdvColorOptionsCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
         : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.ColorTool)
        {
        }

        #region IClickCommand

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override void Execute(object parameter)
        {
            // Any exception from lookup, view model creation or docking is logged and shown to the
            // user, so a failure never leaves Execute.
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.ColorTool);

                InValidateAddInWindowList();

                UserControl child = null;

                string currentfilename = AddInRibbon.GetActiveFileName();

                // When no ColorTool control has been registered yet, child stays null, and that
                // selects the creation branch below.
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.ColorTool, out child);
                // A new view model is built on every click, even when the control is reused, so
                // the panel always reflects the file that was active at click time.
                ColorVMBase viewModel = ColorVMBase.CreateViewModelContext(ColorVMBase.GetRenderStyle(currentfilename), currentfilename, false);

                viewModel.CurrTeltaTroApplication = TeltaTroApplication;
                // IsInitializing stays true through handler wiring and DataContext assignment and
                // is lowered only after the control holds the view model.
                viewModel.IsInitializing = true;
                InitVmEventHandler(viewModel);

                if (child == null)
                {
                    ColorTool ucWindow = new ColorTool();
                    ucWindow.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_COLOR;
                    child = ucWindow;

                    // The docking properties use a width of 500 and the color window icon; the
                    // returned collection is passed to DockUserControl below.
                    var collection = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_COLOR, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_COLOR);
                    // The control is registered before docking so that the next Execute finds this
                    // control through TryGetValue and reuses it instead of docking another.
                    MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.ColorTool, child));

                    child.DataContext = viewModel;
                    // The WPF control is converted to a native-handle contract so that the host's
                    // docking manager can host it across the add-in boundary.
                    var viewControl = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(child))
                    {
                        Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_COLOR
                    };
                    // The docked window returned by the docking manager is wrapped together with
                    // the current file name and window type, then recorded in the add-in's window
                    // list.
                    var rscWrapper = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(viewControl, Strings.ResourceManager.GetString("WindowCaption_Color"), collection), currentfilename, RasterAddInWindowType.ColorTool, RasterAddInConstants.RASTERADDIN_WINDOWNAME_COLOR);                    
                    AddIn.AddToAddinWindowList(rscWrapper);
                }
                else
                {
                    // For an already docked panel only the DataContext changes; no new window is
                    // docked or registered.
                    child.DataContext = viewModel;
                }

                viewModel.IsInitializing = false;

                // Removing the handler before adding it keeps exactly one subscription on this
                // view model, even if one was already attached.
                viewModel.ViewModelChanged -= viewModel_ViewModelChanged;
                viewModel.ViewModelChanged += viewModel_ViewModelChanged;

                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_COLOR);
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex);
                ExceptionUtility.DisplayMessage(ex);
            }
        }

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns><c>true</c> if this instance can execute the specified parameter; otherwise, <c>false</c>.</returns>
        public override bool CanExecute(object parameter)
        {
            // There may be no active table; in that case the handler flag falls back to false and
            // a null image file name is passed on.
            IMiTable table = AddInRibbon.GetActiveTable();
            bool isRasterHandlerUsed = table != null ? table.IsRasterHandlerUsed : false;

            // ColorChangeOptions.None asks only whether any color setting applies, not whether a
            // particular change does.
            return ColorVm.ColorViewModel.CanApplyColorSetting(table?.ImageFileName, ColorChangeOptions.None, isRasterHandlerUsed);
        }

        /// <summary>
        /// When a view model swaps itself for another, the replacement gets the same event wiring,
        /// so later swaps are followed too. Its IsInitializing is set to true here and is not
        /// lowered by this handler.
        /// </summary>
        private void viewModel_ViewModelChanged(object sender, ColorVMBase newViewModel)
        {
            InitVmEventHandler(newViewModel);
            newViewModel.IsInitializing = true;

            // The same remove-then-add pattern ensures the replacement holds exactly one
            // subscription to this handler.
            newViewModel.ViewModelChanged -= viewModel_ViewModelChanged;
            newViewModel.ViewModelChanged += viewModel_ViewModelChanged;
        }
        #endregion

    }
}
