/*
 * Opens a modal Rename dialog for raster files. Execute builds a RenameRasterViewModel and
 * preselects the entry whose full name equals the active window's document name. It gives the VM a
 * callback that queues work as a host background task, then shows an editable file-details grid
 * inside a common dialog. The dialog is parented to the host main window, and it is removed from
 * the dialog provider when it closes. CanExecute enables the command while any loaded raster is a
 * supported single image.
 */
using System;
using System.Linq;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.Models;
using System.Windows;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// RenameCommand Command object for toolstrip button.
    /// </summary>
    public class RenameCommand<T> : AddInCommandBase<T> where T : TeltaTro.Types.IRibbonButtonControl
    {
        #region Overrides
        /// <summary>
        /// Constructor for raster rename command.
        /// </summary>
        /// <param name="addIn"></param>
        public RenameCommand(RasterAddIn addIn, TeltaTro.Types.ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.RenameRaster)
        {

        }
        #endregion Overrides

        #region Public Members

        /// <summary>
        /// ExecuteRaster handler for ribbon button.
        /// </summary>
        /// <param name="parameter"></param>
        public override void Execute(object parameter)
        {
            try
            {
                //App Restart fix
                InValidateAddInWindowList();
                // When the active window is not an IMiWindow the name is empty, so the
                // preselection below finds no match unless an entry has an empty full name, and
                // ActiveRasterItem is then null.
                var win = MiUtility.Instance.CurrentActiveWindow as IMiWindow;
                var activeWindowName = win == null ? "" : win.WindowDocumentName;

                var vm = new RenameRasterViewModel();
                vm.ActiveRasterItem = vm.FileDetails.FirstOrDefault(x => x.RasterItem.RasterItemFullName == activeWindowName);
                // The callback forwards the tracker to the host's BackgroundTasks.AddTask with
                // true and returns its int result.
                Func<RasterOperationTracker, int> addTask = tracker =>
                {
                    return this.TeltaTroApplication.BackgroundTasks.AddTask(tracker, true);
                };
                vm.AddTaskToTaskManager = addTask;

                AttachCommandForShowOutput(vm);

                // IsDataGridReadOnly is false so the grid can be edited in this dialog.
                RasterFileDetails rasterFileDetailsControl = new RasterFileDetails { IsDataGridReadOnly = false };
                rasterFileDetailsControl.DataContext = vm;
                var dlg = CommonDialogueWindowProvider.CreateandShowCommonDialogueWindow(CommonDialogueWindowProvider.DialogueType.Rename,
                    rasterFileDetailsControl,
                    vm,
                    true,
                    RasterEngine.UI.Resources.Strings.ResourceManager.GetString("RenameRaster_Title"),
                    RasterEngine.UI.Resources.Strings.ResourceManager.GetString("RenameRaster_RenameAs"),
                    true);

                // The back reference to the dialog is set after creation, because the dialog
                // itself is built from this control.
                rasterFileDetailsControl.AssociatedWindow = dlg;
                dlg.AddRasterWindowProperties(this.TeltaTroApplication.MainHwnd);
                // The close callback removes the Rename entry from the provider.
                dlg.WindowClosedHandler = () =>
                { CommonDialogueWindowProvider.RemoveWindow(CommonDialogueWindowProvider.DialogueType.Rename); };
                // ShowDialog blocks until the dialog closes.
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                // Exceptions from building or showing the dialog are logged and then displayed to
                // the user.
                Helpers.LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }

        /// <summary>
        /// CanExecuteRaster handler for ribbon button.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            //RasterDetails window should be enabled as raster Bitmap image type is eligible for showing details
            return ViewModelBase.RasterItems.ToList().Exists(x => x.RasterImageType.Equals(UI.Models.RasterItemType.SingleImageItem) && x.RasterItemSupported.Equals(true));
        }
        #endregion Public Members

    }
}
