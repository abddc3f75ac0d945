/*
 * Opens the raster calculator as a docked panel. The command also implements the WPF ICommand, and
 * an adapted form of it is assigned to the ribbon gallery item. Each Execute creates a new
 * CalculatorViewModel seeded with the currently opened file names and with a delegate that queues
 * operation trackers on the application's background task list. The first run creates, registers
 * and docks the Calculator control; later runs re-initialize the existing control and attach the
 * new view model. In both branches the command subscribes to the view model's
 * RequestNewDocumentWindow event through UserControlDataContext.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TeltaTro.RasterEngine;
using TeltaTro.Types;
using System.Collections.ObjectModel;
using TeltaTro.RasterEngine.Imaging;
using NRCDialog = TeltaTro.RasterEngine.UI.Controls;
using System.Windows.Interop;
using System.Windows.Input;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.OM.MiWindows;
using static TeltaTro.RasterEngine.UI.ViewModels.ViewModelBase;
using System.AddIn.Pipeline;
using TeltaTro.RasterEngine.UI.Resources;
using System.Windows.Threading;
using TeltaTro.IO;
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.UI.Helpers;
using TeltaTro.RasterEngine.UI.Preferences;
using TeltaTro.RasterEngine.UI.ViewModels.LogicalTable;
using static TeltaTro.RasterEngine.OM.MiApplication;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// create command is calls map calculator command
    /// </summary>
    /// <typeparam name="T">T will be Desktop ICommandControl / Pro type IButtonControl</typeparam>
    public class CalculatorCommand<T> : AddInCommandBase<T>, System.Windows.Input.ICommand
        where T : IRibbonGalleryItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalculatorCommand&lt;T&gt;" /> class.
        /// </summary>
        /// <param name="addIn">The add in.</param>
        /// <param name="teltaTroApplication">The map information application.</param>
        /// <param name="ribbonButton">The ribbon button.</param>
        public CalculatorCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
         : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Calculator)
        {
            // The gallery item's command is set to an adapted form of this instance, so activating
            // the item routes to CanExecute and Execute below.
            ribbonButton.Command = CommandAdapters.ViewToContractAdapter(this);
        }

        public override bool CanExecute(object parameter)
        {
            // The command is always enabled; licensing is checked only when Execute runs.
            return true;
        }

        /// <summary>
        /// Executes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Execute(object parameter)
        {
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.Calculator);

                // A missing license only produces a warning; execution continues and the panel
                // still opens.
                if (!IsFeatureLicensed())
                {
                    ExceptionUtility.DisplayWarningMessage(Strings.ResourceManager.GetString("LicenseErrorMessage"));                    
                }
                UserControl child = null;

                InValidateAddInWindowList();

                IMiWindow mimap = MiUtility.Instance.CurrentActiveWindow as IMiWindow;

                // Without an active map window the document name is empty, and that empty name is
                // what the docked window wrapper receives.
                string currentfilename = mimap == null ? "" : mimap.WindowDocumentName;

                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Calculator, out child);

                CalculatorViewModel viewModelContext = new CalculatorViewModel();


                // The ObservableCollection constructor copies the names, so files opened later
                // appear only after Execute runs again.
                viewModelContext.OpenedFileNames = new ObservableCollection<string>(OpenedFileNames);

                //set for task execution
                Func<RasterOperationTracker, int> addTask = (tracker) =>
                {
                    // The preference is read each time a task is queued, not when the panel opens,
                    // so a changed setting affects the next task. Sequential mode passes false as
                    // the second argument and other modes pass true; the resulting task id is
                    // returned to the view model.
                    int taskId;
                    if (PreferenceProvider.RunTaskInSequentialMode)
                    {
                        taskId = TeltaTroApplication.BackgroundTasks.AddTask(tracker, false);
                    }
                    else
                    {
                        taskId = TeltaTroApplication.BackgroundTasks.AddTask(tracker, true);
                    }
                    return taskId;
                };


                // The view model calls this delegate to submit its trackers, so it never reaches
                // the background task list directly.
                viewModelContext.AddTaskToTaskManager = addTask;

                if (child == null)
                {
                    Calculator ucWindow = new Calculator();
                    ucWindow.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CALCULATOR;
                    child = ucWindow;

                    // The main window handle is given to the control as its native owner.
                    ucWindow.NativeOwner = TeltaTroApplication.MainHwnd;


                    /* some how hard coding the desiredWidth will cause the layout mess up */
                    int desiredWidth = int.Parse(Strings.ResourceManager.GetString("Default_CalculatorDockPanel_Width"));
                    // The resource width goes into the base docking properties. int.Parse throws
                    // if that resource is not an integer, and the outer catch then reports the
                    // error.
                    var collection = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CALCULATOR, desiredWidth, "");

                    // Extra sizing entries are appended after the base properties: 500 wide when
                    // docked, and 500 by 600 when floating.
                    collection.Add(new KeyValuePair<string, string>("DesiredWidthInDockedMode", "500"));
                    collection.Add(new KeyValuePair<string, string>("DesiredWidthInFloatingMode", "500"));
                    collection.Add(new KeyValuePair<string, string>("DesiredHeightInFloatingMode", "600"));
                    // The icon is passed as the local file path of the image URI.
                    collection.Add(new KeyValuePair<string, string>("Icon", Helper.GetImagePathUri(RasterAddInConstants.RASTERADDIN_WINDOWICON_CALCULATOR).LocalPath));

                    MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.Calculator, child));

                    child.DataContext = viewModelContext;
                    // The view model is also kept in UserControlDataContext so that the event
                    // subscription on the next line can be made.
                    UserControlDataContext = viewModelContext;
                    UserControlDataContext.RequestNewDocumentWindow += UserControlDataContext_RequestNewDocumentWindow;
                    var viewControl = new NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(child))
                    {
                        Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CALCULATOR
                    };

                    var rscWrapper = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(viewControl, Strings.ResourceManager.GetString("WindowCaption_Calculator"), collection), currentfilename, RasterAddInWindowType.Calculator, RasterAddInConstants.RASTERADDIN_WINDOWNAME_CALCULATOR);

                    AddIn.AddToAddinWindowList(rscWrapper);
                }
                else
                {
                    // The as-cast means Init is skipped when the registered control is not a
                    // Calculator; the new view model is still assigned.
                    Calculator CalculatorControl = child as Calculator;
                    CalculatorControl?.Init();
                    child.DataContext = viewModelContext;
                    UserControlDataContext = viewModelContext;
                    // Each click subscribes the handler on its new view model; earlier view models
                    // keep whatever subscriptions they already have.
                    UserControlDataContext.RequestNewDocumentWindow += UserControlDataContext_RequestNewDocumentWindow;

                }
                // Both branches end by bringing the calculator tab to the front.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CALCULATOR);
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex);
                ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
