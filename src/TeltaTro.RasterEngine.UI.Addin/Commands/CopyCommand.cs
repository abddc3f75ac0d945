/*
 * Runs the raster copy dialog and keeps a per-type cache of dialog windows. CopyCommand.Execute
 * builds a CopyRasterViewModel and preselects the file that matches the active window's document
 * name. It gives the view model a delegate that queues work with the host's background task
 * manager, then shows a RasterFileDetails control inside a modal RasterDialogueWindow.
 * CommonDialogueWindowProvider holds a static dictionary with at most one RasterDialogueWindow per
 * DialogueType: Instance creates an entry on the first request, CreateandShowCommonDialogueWindow
 * wires the window to the view model and content through bindings, and RemoveWindow drops the
 * entry once the window closes.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using Common.MI;
    using Common.Utilities.CrossPlatform;
    using TeltaTro.RasterEngine.Common.TeltaTroProUtilities;
    using TeltaTro.RasterEngine.Common.Utilities;
    using TeltaTro.RasterEngine.Common.Utilities.CrossPlatform;
    using TeltaTro.RasterEngine.Common.Utilities.CrossPlatform.Processing.Conversion;
    using TeltaTro.RasterEngine.IO.Enums;
    using TeltaTro.RasterEngine.IO.TableOperations;
    using TeltaTro.RasterEngine.OM;
    using TeltaTro.Types;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ViewModels;
    using UI.Controls;
    using System.AddIn.Pipeline;
    using Logging;
    using Models;
    using System.Collections.ObjectModel;
    using Helpers;
    using UI.Resources;
    using System.Windows.Data;
    using System.Windows;
    using Common.Logging;

    public class CopyCommand<T> : AddInCommandBase<T> where T : IRibbonButtonControl
    {
        public CopyCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Copy)
        {
        }

        public override void Execute(object parameter)
        {
            try
            {
                InValidateAddInWindowList();

                var currentWindow = MiUtility.Instance.CurrentActiveWindow as IMiWindow;
                // With no active window, or one that is not an IMiWindow, the name is empty.
                // FirstOrDefault below returns null when no file's RasterItemFullName equals the
                // name, and in that case nothing is preselected.
                string currentfilename = currentWindow == null ? "" : currentWindow.WindowDocumentName;

                CopyRasterViewModel vm = new CopyRasterViewModel();
                vm.ActiveRasterItem = vm.FileDetails.FirstOrDefault(x => x.RasterItem.RasterItemFullName == currentfilename);
                // The view model calls this delegate to queue a tracker. It passes false to
                // AddTask when the RunTaskInSequentialMode preference is set and true otherwise,
                // and it returns the task id the host assigns.
                Func<RasterOperationTracker, int> _addTaskDelegate = tracker =>
                {
                    int taskId = 0;
                    if (PreferenceProvider.RunTaskInSequentialMode)
                    {
                        taskId = this.TeltaTroApplication.BackgroundTasks.AddTask(tracker, false);
                    }
                    else
                    {
                        taskId = this.TeltaTroApplication.BackgroundTasks.AddTask(tracker, true);
                    }
                    return taskId;
                };

                vm.AddTaskToTaskManager = _addTaskDelegate;
                AttachCommandForShowOutput(vm);

                RasterFileDetails copyControl = new RasterFileDetails();
                copyControl.DataContext = vm;
                // The true argument makes the dialog's output option visible. Because
                // isCommandParameterItemSource keeps its default of false, the content control's
                // SelectedItem becomes the parameter of the execute command.
                RasterDialogueWindow window = CommonDialogueWindowProvider.CreateandShowCommonDialogueWindow(
                    CommonDialogueWindowProvider.DialogueType.Copy, copyControl, vm, true,
                    Strings.ResourceManager.GetString("CopyRaster_SaveAs"), Strings.ResourceManager.GetString("CopyRaster_Save"));
                copyControl.AssociatedWindow = window;
                window.AddRasterWindowProperties(TeltaTroApplication.MainHwnd);
                // Closing the window removes it from the provider's cache, so the next Copy run
                // gets a new RasterDialogueWindow; a closed WPF window cannot be shown again.
                window.WindowClosedHandler = () => CommonDialogueWindowProvider.RemoveWindow(CommonDialogueWindowProvider.DialogueType.Copy);
                // ShowDialog blocks until the dialog closes, so Execute returns only after the
                // user has finished with it.
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                UI.Helpers.LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }

        /// <summary>
        /// Enabled only when the shared RasterItems list holds at least one item that is of the
        /// Standard type and marked supported. An empty list disables the command.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            ObservableCollection<RasterItem> observableCollection = new ObservableCollection<RasterItem>(CommonDialogViewModel.RasterItems);
            if (observableCollection.ToList().Exists(x => x.RasterImageType.Equals(RasterItemType.Standard) && x.RasterItemSupported.Equals(true)))
            {
                return true;
            }

            return false;
        }
    }

    public class CommonDialogueWindowProvider
    {
        /// <summary>
        /// Created on the first Instance call. It is keyed by DialogueType, so each kind of dialog
        /// has at most one cached window.
        /// </summary>
        private static Dictionary<DialogueType, RasterDialogueWindow> _instanceCollection;

        public enum DialogueType
        {
            Copy,
            Delete,
            Rename,
        };

        /// <summary>
        /// Returns the cached window for the type, creating the dictionary and the window on the
        /// first request. Later calls for the same type get the same object until RemoveWindow
        /// drops it.
        /// </summary>
        public static RasterDialogueWindow Instance(DialogueType windowType)
        {
            if (_instanceCollection == null ||
                (_instanceCollection != null && !_instanceCollection.ContainsKey(windowType)))
            {

                if (_instanceCollection == null)
                {
                    _instanceCollection = new Dictionary<DialogueType, RasterDialogueWindow>();
                }

                if (!_instanceCollection.ContainsKey(windowType))
                {
                    _instanceCollection.Add(windowType, new RasterDialogueWindow());
                }
            }

            return _instanceCollection[windowType];
        }

        /// <summary>
        /// Reuses the cached window for the type and overwrites its execute command, header,
        /// caption, output visibility and content on each call, so the latest caller's settings
        /// win.
        /// </summary>
        public static RasterDialogueWindow CreateandShowCommonDialogueWindow(DialogueType windowType, System.Windows.Controls.UserControl contentControl,
                                          CommonDialogViewModel viewModel, bool isDisplayOutput, string headerCaption,
                                          string executeCaption, bool isCommandParameterItemSource = false)
        {
            RasterDialogueWindow commonOutputWindow = Instance(windowType);
            commonOutputWindow.ExecuteCommand = viewModel.ExecuteCommand;
            commonOutputWindow.Header = headerCaption;
            commonOutputWindow.ExecuteControlCaption = executeCaption;
            commonOutputWindow.DisplayVisibility = isDisplayOutput ? Visibility.Visible : Visibility.Collapsed;
            // By default the execute parameter follows the content control's SelectedItem one way.
            // When isCommandParameterItemSource is true, it follows the control's Items instead.
            if (!isCommandParameterItemSource)
            {
                Binding binding5 = new Binding();
                binding5.Source = contentControl;
                binding5.Path = new PropertyPath("SelectedItem");
                binding5.Mode = BindingMode.OneWay;
                BindingOperations.SetBinding(commonOutputWindow, RasterDialogueWindow.ExecuteCommandParameterProperty, binding5);
            }
            else
            {
                Binding binding5 = new Binding();
                binding5.Source = contentControl;
                binding5.Path = new PropertyPath("Items");
                binding5.Mode = BindingMode.OneWay;
                BindingOperations.SetBinding(commonOutputWindow, RasterDialogueWindow.ExecuteCommandParameterProperty, binding5);
            }
            // OneWayToSource copies the window's IsDisplayOutput into the view model's DoDisplay,
            // so the user's output choice reaches the view model while the view model never drives
            // the window's value.
            Binding binding = new Binding();
            binding.Source = viewModel;
            binding.Path = new PropertyPath("DoDisplay");
            binding.Mode = BindingMode.OneWayToSource;
            BindingOperations.SetBinding(commonOutputWindow, RasterDialogueWindow.IsDisplayOutputProperty, binding);
            commonOutputWindow.WindowContent = contentControl;

            return commonOutputWindow;
        }

        /// <summary>
        /// Does nothing when the cache was never created or has no entry for the type, because
        /// Dictionary.Remove returns false instead of throwing when the key is missing.
        /// </summary>
        public static void RemoveWindow(DialogueType windowType)
        {
            if (_instanceCollection != null)
            {
                _instanceCollection.Remove(windowType);
            }
        }
    }
}
