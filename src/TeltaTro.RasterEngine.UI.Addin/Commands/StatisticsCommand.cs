/*
 * Opens the statistics panel in the host's docking area. Unlike the view model, the panel is
 * created only when none is registered under StatisticsWindow in the shared RasterUserControlList.
 * On creation the command makes one view model, stores it in a field, hooks its events, then
 * registers, wraps, docks and lists the panel as an add-in window. On later runs the stored view
 * model is attached again. The tab is activated in both cases.
 */
using System.AddIn.Pipeline;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin;
using TeltaTro.RasterEngine.UI.Common;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.Helpers;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    public class StatisticsCommand<T> : AddInCommandBase<T> where T : IRibbonButtonControl
    {
        /// <summary>
        /// Set only when a new panel is created, and reused on later runs, so statistics state
        /// lasts across runs of this command.
        /// </summary>
        private StatisticsViewModel viewModel;

        public StatisticsCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton) :
            base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.StatisticsWindow)
        {
        }

        public override void Execute(object parameter)
        {
            // There is no try/catch here, so exceptions from any step go to the caller.
            WriteToMiSense_ToolOpened(RasterAddInWindowType.StatisticsWindow);
            System.Windows.Controls.UserControl rasterStatisticsControl = null;
            InValidateAddInWindowList();
            MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.StatisticsWindow, out rasterStatisticsControl);
            if (rasterStatisticsControl == null)
            {
                // The view model and its event hooks are set up only once per created panel, not
                // on every run.
                viewModel = new StatisticsViewModel();
                InitVmEventHandler(viewModel);
                var statisticsControl = new Statistics();
                statisticsControl.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_STATISTICS;
                rasterStatisticsControl = statisticsControl;
                var dockProp = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_STATISTICS, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_STATISTICS);
                // This entry makes the lookup above succeed on later runs.
                MiProAddInBase.RasterUserControlList.Add(new System.Collections.Generic.KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>(RasterAddInWindowType.StatisticsWindow, rasterStatisticsControl));
                rasterStatisticsControl.DataContext = viewModel;
                // The adapter turns the WPF control into a native-handle contract for the add-in
                // boundary, and the insulator wraps it under the window name.
                var statisticsContractInsulator = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(rasterStatisticsControl)) { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_STATISTICS };
                var statisticsMiWindow = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(statisticsContractInsulator, Strings.ResourceManager.GetString("WindowCaption_Statistics"), dockProp), string.Empty, RasterAddInWindowType.StatisticsWindow, RasterAddInConstants.RASTERADDIN_WINDOWNAME_STATISTICS);
                AddIn.AddToAddinWindowList(statisticsMiWindow);
            }
            else
            {
                // Reattaches the view model stored in the field when the panel was created, rather
                // than making a new one.
                rasterStatisticsControl.DataContext = viewModel;
            }
            // Runs in both branches, bringing the panel forward whether new or reused.
            SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_STATISTICS);
        }
    }
}
