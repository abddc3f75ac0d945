/*
 * Opens or reuses the docked filter-tool panel. It first reports the tool opening through
 * WriteToMiSense_ToolOpened, then creates a new FilterViewModel with its task title, description
 * and icon. It looks up an earlier panel in the shared RasterUserControlList under the Filter key.
 * If there is none, it builds a FilterTool, registers it, binds it and wraps it in a
 * NativeHandleContractInsulator for the add-in boundary. It then docks it and records the MiWindow
 * with the add-in. An existing panel is only rebound to the new view model. Either way the Filter
 * tab is activated, and exceptions are logged and shown.
 */
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.Helpers;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels.Analysis;
using TeltaTro.Types;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows.Controls;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
	public class FilterCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
	{
		public FilterCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
			: base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Filter)
		{ }

		public override void Execute(object parameter)
		{
			try
			{
				WriteToMiSense_ToolOpened(RasterAddInWindowType.Filter);

				UserControl filterUserControl = null;
				FilterViewModel viewModel = new FilterViewModel();
				InValidateAddInWindowList();

				// A missing Filter entry leaves filterUserControl null, so the control is created
				// only on the first run.
				MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Filter, out filterUserControl);

				viewModel.TaskTile = Strings.Ribbon_Filter;
				viewModel.TaskDescription = Strings.Ribbon_Filter_TooltipDescripton;
				viewModel.TaskImageName ="filterTool_16x16.png";

				InitVmEventHandler(viewModel);
				if (filterUserControl == null)
				{
					FilterTool filterTool = new FilterTool();
					filterTool.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_FILTER;
					filterUserControl = filterTool;
					List<KeyValuePair<string, string>> linkopts = AddDockingProperties(
						RasterAddInConstants.RASTERADDIN_WINDOWNAME_FILTER,
						500,
						RasterAddInConstants.RASTERADDIN_WINDOWICON_FILTERS);

					// The control is stored before docking so later runs reuse this instance
					// instead of docking a second panel.
					MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.Filter, filterUserControl));

					filterUserControl.DataContext = viewModel;

					var filterMiProContainer = new NativeHandleContractInsulator(
							FrameworkElementAdapters.ViewToContractAdapter(filterUserControl))
					{
						Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_FILTER
					};

					var filterMiWin = new MiWindow(
							TeltaTroApplication.DockingManager.DockUserControl(
							filterMiProContainer,
							Strings.WindowCaption_Filter,
							linkopts),
							"",
							RasterAddInWindowType.Filter,
							RasterAddInConstants.RASTERADDIN_WINDOWNAME_FILTER);

					AddIn.AddToAddinWindowList(filterMiWin);
				}
				else
				{
					// Each run replaces the view model, so the reused panel starts from fresh
					// state.
					filterUserControl.DataContext = viewModel;
				}
				SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_FILTER);
			}
			catch (Exception e)
			{
				LogUtil.WriteLog(e);
				MiApplication.ExceptionUtility.DisplayMessage(e);
			}
		}
	}
}
