/*
 * Opens the modal delete-raster dialog and enables the ribbon button only while a supported grid
 * raster is loaded. Execute builds a DeleteRasterViewModel, preselects the entry that matches the
 * active window's document, and routes background work to the host task list. It then binds a
 * RasterFileDetails grid to the view model and shows it in a common dialogue window, which
 * unregisters itself from the provider when closed. Any exception is logged and shown to the user.
 */
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.ViewModels;
using System.Linq;
using System.Windows.Controls;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.Types;
using System;
using System.Windows;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
	public class DeleteCommand<T> : AddInCommandBase<T> where T : IRibbonButtonControl
	{
		public DeleteCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
			: base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.None)
		{ }

		public override void Execute(object parameter)
		{
			try
			{
				InValidateAddInWindowList();
				IMiWindow currentWin = MiUtility.Instance.CurrentActiveWindow as IMiWindow;
				var currentfilename = currentWin == null ? "" : currentWin.WindowDocumentName;

				DeleteRasterViewModel deleteVM = new DeleteRasterViewModel();
				// FirstOrDefault leaves ActiveRasterItem null when no entry's full name equals the
				// active document name.
				deleteVM.ActiveRasterItem = deleteVM.FileDetails.FirstOrDefault(x => x.RasterItem.RasterItemFullName == currentfilename);
				deleteVM.AddTaskToTaskManager =
					tracker =>
					{
						return TeltaTroApplication.BackgroundTasks.AddTask(tracker, true);
					};
				AttachCommandForShowOutput(deleteVM);

				RasterFileDetails rasterFileDetails = new RasterFileDetails();
				// Extended selection lets the user pick several rasters for one delete.
				rasterFileDetails.GridViewSelectionMode = System.Windows.Controls.DataGridSelectionMode.Extended;
				rasterFileDetails.DataContext = deleteVM;



				var deleteRasterWindow = CommonDialogueWindowProvider.CreateandShowCommonDialogueWindow(CommonDialogueWindowProvider.DialogueType.Delete, rasterFileDetails, deleteVM, false, Strings.DeleteRaster_Title, Strings.DeleteRaster_Delete, false);

				// The grid gets its window reference here because the window only exists once the
				// provider call above returns.
				rasterFileDetails.AssociatedWindow = deleteRasterWindow;
				deleteRasterWindow.AddRasterWindowProperties(TeltaTroApplication.MainHwnd);
				deleteRasterWindow.WindowClosedHandler = () => CommonDialogueWindowProvider.RemoveWindow(CommonDialogueWindowProvider.DialogueType.Delete);
				deleteRasterWindow.ShowDialog();
			}
			catch (Exception e)
			{
				TeltaTro.RasterEngine.UI.Helpers.LogUtil.WriteLog(e);
				MiApplication.ExceptionUtility.DisplayMessage(e);
			}
		}
		public override bool CanExecute(object parameter)
		{
			// The command is enabled when at least one raster item is a grid flagged as supported.
			// A list with no such item disables it.
			if (ViewModelBase.RasterItems.ToList().Exists(x => x.RasterImageType.Equals(UI.Models.RasterItemType.Grid) && x.RasterItemSupported.Equals(true)))
			{
				return true;
			}
			else
				return false;
		}
	}
}
