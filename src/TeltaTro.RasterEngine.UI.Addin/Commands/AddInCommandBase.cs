using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// The base of the add-in's ribbon commands: it becomes the command of its ribbon control and gives the
    /// commands what they share (the host, the add-in's windows, the open files, docking, logging).
    /// </summary>
    /// <typeparam name="T">The kind of ribbon control the command runs from.</typeparam>
    public abstract class AddInCommandBase<T> : AddInCommandBase, ICommand where T : ICommandControl
    {
        /// <summary>
        /// Creates the command and, when a control is given, makes it the control's command.
        /// </summary>
        protected AddInCommandBase(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton, RasterAddInWindowType addInWindowType)
        {
            AddIn = addIn;
            TeltaTroApplication = teltaTroApplication;
            RibbonButton = ribbonButton;
            RasterAddInWindowType = addInWindowType;
            if (ribbonButton != null)
            {
                // With no control, no command is attached.
                ribbonButton.Command = CommandAdapters.ViewToContractAdapter(this);
            }
        }

        /// <summary>
        /// Raised when WPF suggests asking <see cref="CanExecute"/> again, as WPF commands do.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // CommandManager.RequerySuggested holds its handlers weakly, so a subscriber must keep
            // its own reference to the handler.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// The add-in.
        /// </summary>
        public RasterAddIn AddIn { get; }

        /// <summary>
        /// The host.
        /// </summary>
        public ITeltaTroPro TeltaTroApplication { get; }

        /// <summary>
        /// The ribbon control the command runs from, or null.
        /// </summary>
        public T RibbonButton { get; }

        /// <summary>
        /// The add-in window or tool of the command.
        /// </summary>
        public RasterAddInWindowType RasterAddInWindowType { get; }

        /// <summary>
        /// The view model of the command's tool window.
        /// </summary>
        public ViewModelBase UserControlDataContext { get; set; }

        /// <summary>
        /// The raster and grid files open in the host.
        /// </summary>
        public List<string> OpenedFileNames
        {
            // Raster entries are reported by ImageFileName. The list is rebuilt from the host on
            // every get.
            get { return MiUtility.Instance.TableList.Where(x => !x.IsVectorTable).Select(x => x.ImageFileName).ToList(); }
        }

        /// <summary>
        /// The raster and grid files open in the host, as <see cref="OpenedFileNames"/> gives them.
        /// </summary>
        public List<string> OpenedRasterFileNames
        {
            get { return OpenedFileNames; }
        }

        /// <summary>
        /// The vector table files open in the host.
        /// </summary>
        public List<string> OpenedVectorFileNames
        {
            // Vector entries are reported by TableFileName, not ImageFileName.
            get { return MiUtility.Instance.TableList.Where(x => x.IsVectorTable).Select(x => x.TableFileName).ToList(); }
        }

        /// <summary>
        /// Runs the command.
        /// </summary>
        public virtual void Execute(object parameter)
        {
        }

        /// <summary>
        /// Whether the command can run.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Records that the user opened a tool.
        /// </summary>
        public void WriteToMiSense_ToolOpened(RasterAddInWindowType windowType)
        {
            MiApplication.LogEvent("ToolOpened", windowType);
        }

        /// <summary>
        /// Forgets the tool windows the user has closed in the host.
        /// </summary>
        public void InValidateAddInWindowList()
        {
            // These are the ids of the windows the host still has open. An add-in window missing
            // from them has been closed.
            List<int> openWindows = MiUtility.Instance.WindowList.Select(x => x.WindowId).ToList();
            // The matches are copied to a list first, so the removals below don't change the
            // sequence being enumerated.
            foreach (MiWindow closed in MiProAddInBase.AddInWindowInfoList.Where(x => !openWindows.Contains(x.WindowId)).ToList())
            {
                MiProAddInBase.AddInWindowInfoList.Remove(closed);
                // The closed window's type is removed as well, so the two lists stay in step.
                RasterUserControlList.Remove(closed.AddInWindowType);
            }
        }

        /// <summary>
        /// Lets the command show the files the view model asks to show.
        /// </summary>
        public void InitVmEventHandler(ViewModelBase viewModel)
        {
            // Removing first keeps repeated calls from subscribing the handler twice, which would
            // open each output file twice. Removing a handler that isn't attached does nothing.
            viewModel.RequestNewDocumentWindow -= UserControlDataContext_RequestNewDocumentWindow;
            viewModel.RequestNewDocumentWindow += UserControlDataContext_RequestNewDocumentWindow;
        }

        /// <summary>
        /// Lets the command show the output files of the view model's operations.
        /// </summary>
        public void AttachCommandForShowOutput(ViewModelBase viewModel)
        {
            InitVmEventHandler(viewModel);
        }

        /// <summary>
        /// Gives the view model the title, description and image of its task, and the host's task manager.
        /// </summary>
        public void InitializeTaskManager(ViewModelBase viewModel, string titleResourceKey, string descriptionResourceKey, string imageName)
        {
            // ResourceManager.GetString returns null for a key it doesn't have.
            viewModel.TaskTile = Strings.ResourceManager.GetString(titleResourceKey);
            viewModel.TaskDescription = Strings.ResourceManager.GetString(descriptionResourceKey);
            viewModel.TaskImageName = imageName;
            // The lambda reads RunTaskInSequentialMode each time a task is added, not when this
            // method runs.
            viewModel.AddTaskToTaskManager = tracker => TeltaTroApplication.BackgroundTasks.AddTask(tracker, !PreferenceProvider.RunTaskInSequentialMode);
        }

        /// <summary>
        /// The docking properties of a tool window: its name, width and icon.
        /// </summary>
        public List<KeyValuePair<string, string>> AddDockingProperties(string windowName, int width, string iconName)
        {
            var properties = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Name", windowName),
                new KeyValuePair<string, string>("DesiredWidthInDockedMode", width.ToString())
            };
            // The Icon entry is left out entirely when no icon name is given.
            if (!string.IsNullOrEmpty(iconName))
            {
                properties.Add(new KeyValuePair<string, string>("Icon", Helper.GetImagePathUri(iconName).LocalPath));
            }

            return properties;
        }

        /// <summary>
        /// Brings the tool window of that name to the front.
        /// </summary>
        public void SetActiveTab(string windowName)
        {
            // If several windows share the name, the last one added wins. If none match, nothing
            // happens.
            MiWindow window = MiProAddInBase.AddInWindowInfoList.LastOrDefault(x => x.Name == windowName);
            if (window != null)
            {
                MiMapBasicUtility.SetUserControlActive(window.WindowId);
            }
        }

        /// <summary>
        /// Opens the file a view model asks to show in a new map window of the host.
        /// </summary>
        public void UserControlDataContext_RequestNewDocumentWindow(object sender, EventArgs e)
        {
            string fileName = (sender as ViewModelBase)?.OutputFileName;
            // A null or empty name opens nothing. This includes a sender that isn't a
            // ViewModelBase.
            if (!string.IsNullOrEmpty(fileName))
            {
                MiMapBasicUtility.ExecuteMapBasicCommand(string.Format("Open Table \"{0}\" Interactive", fileName));
                // The order matters: the table must be opened before the host can be asked for its
                // name to map.
                MiMapBasicUtility.ExecuteMapBasicCommand("Map From " + MiMapBasicUtility.EvalMapBasicCommand("TableInfo(0, 1)"));
            }
        }
    }
}
