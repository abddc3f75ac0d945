/*
 * Opens or reuses the docked Export-to-ASCII panel. Each Execute creates a fresh ExportViewModel
 * with its task title, description and icon, then looks up an earlier panel in the shared
 * RasterUserControlList by window type. On first use it builds the control and registers it. It
 * then wraps the control in a NativeHandleContractInsulator so the WPF view can pass the add-in
 * boundary, docks it in the host and records the resulting MiWindow with the add-in. Later calls
 * only rebind the existing control. The panel's tab is then activated, and failures are logged and
 * displayed.
 */
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Controls.Utilities;
using TeltaTro.RasterEngine.UI.Helpers;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels.Utilities;
using TeltaTro.Types;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows.Controls;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
	public class ExportCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
	{
		public ExportCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
			: base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Export)
		{ }

		public override void Execute(object parameter)
		{
			try
			{
				UserControl exportUserControl;
				ExportViewModel vm = new ExportViewModel();
				InValidateAddInWindowList();

				// TryGetValue leaves exportUserControl null when no Export panel is registered
				// yet, which selects the creation branch below.
				MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Export, out exportUserControl);

				vm.TaskTile = Strings.Ribbon_Export;
				vm.TaskDescription= Strings.Ribbon_Export_TooltipDescription ;
				vm.TaskImageName = "exportToASCII_16x16.png";

				InitVmEventHandler(vm);
				if (exportUserControl == null)
				{
					ExportToAscii exportControl = new ExportToAscii();
					exportControl.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_EXPORT;
					exportUserControl = exportControl;
					List<KeyValuePair<string, string>> linkopts = AddDockingProperties(
						RasterAddInConstants.RASTERADDIN_WINDOWNAME_EXPORT,
						500,
						RasterAddInConstants.RASTERADDIN_WINDOWICON_EXPORT);

					// Registering before docking means the next Execute finds this control and
					// skips rebuilding it.
					MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.Export, exportUserControl));

					exportUserControl.DataContext = vm;

					var exportMiProContainer = new NativeHandleContractInsulator(
							FrameworkElementAdapters.ViewToContractAdapter(exportUserControl))
					{
						Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_EXPORT
					};

					var exportMiWin = new MiWindow(
							TeltaTroApplication.DockingManager.DockUserControl(
							exportMiProContainer,
							Strings.WindowCaption_Export,
							linkopts),
							"",
							RasterAddInWindowType.Export,
							RasterAddInConstants.RASTERADDIN_WINDOWNAME_EXPORT);

					AddIn.AddToAddinWindowList(exportMiWin);
				}
				else
				{
					// Rebinding to the new view model drops any state held by the previous one.
					exportUserControl.DataContext = vm;
				}
				SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_EXPORT);
			}
			catch (Exception e)
			{
				TeltaTro.RasterEngine.UI.Helpers.LogUtil.WriteLog(e);
				MiApplication.ExceptionUtility.DisplayMessage(e);
			}
		}
	}
}
