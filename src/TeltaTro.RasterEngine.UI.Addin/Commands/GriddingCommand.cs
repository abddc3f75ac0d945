/*
 * Opens or reuses the docked grid-creation panel, seeded with the opened vector file names and the
 * active vector file. The optional CreateRasterMenuInfo parameter picks the creation method and
 * whether the multi-file view is shown. When the host reports a selection in the active window, a
 * temporary table is built from it and set as an open file. The panel is created, registered and
 * docked on first use, and rebound on later runs. After activation the multi-file grid is
 * refreshed if requested. Unlike the export and filter commands, Execute has no try/catch, so
 * exceptions reach the caller.
 */
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.OM;
using static TeltaTro.RasterEngine.UI.Addin.Helper;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
	public class GriddingCommand<T> : AddInCommandBase<T> where T : IRibbonButtonControl
	{
		public GriddingCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
			: base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.GridCreation)
		{ }

		public override void Execute(object parameter)
		{
			WriteToMiSense_ToolOpened(RasterAddInWindowType.GridCreation);

			UserControl gridCreationUserControl = null;
			InValidateAddInWindowList();
			IMiWindow currentWin = MiUtility.Instance.CurrentActiveWindow as IMiWindow;
			var currentfilename = AddInRibbon.GetActiveVectorFileName();

			ObservableCollection<string> gridNamesList = new ObservableCollection<string>(OpenedVectorFileNames);

			MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.GridCreation, out gridCreationUserControl);

			CreateRasterMenuInfo info = parameter as CreateRasterMenuInfo;

			bool? isMultiFileView = info?.IsMultiFileView;
			// Without a CreateRasterMenuInfo, for example a null parameter, the method is
			// SingleFile and the view model receives false for the multi-file view through the ??
			// below.
			GridCreationMethodTypes creationType = info == null ? GridCreationMethodTypes.SingleFile : info.GridCreationMethod;

			GridCreationViewModel viewModel = new GridCreationViewModel(gridNamesList, creationType, isMultiFileView ?? false) { OpenedFileNames = gridNamesList };

			// The input is only preselected when an active vector file name exists.
			if (!(string.IsNullOrEmpty(currentfilename)))
				viewModel.SelectInputGridItem(currentfilename);

			viewModel.AddIn = AddIn;
			InitializeTaskManager(viewModel, "Ribbon_Gridding", "Ribbon_Gridding_TooltipDescription", "CreateRasterMenu_16x16.png");

			// prepopulate the opened files based on what selection is in the main maps
			MiSelectionUtility sUtil = new MiSelectionUtility();
			if (sUtil.CheckSelection())
			{
				// A configured temp directory gets a backslash appended. Path.GetTempPath already
				// ends with a separator, so both branches yield a directory prefix for the temp
				// table.
				string selectionPath = RasterConfig.GetUserPreferences().Common.TempDirectory;
				if (string.IsNullOrWhiteSpace(selectionPath))
				{
					selectionPath = Path.GetTempPath();
				}
				else
				{
					selectionPath += "\\";
				}

				// With a selection but no active window, no temp table is made and nothing is
				// added.
				if (currentWin != null)
				{
					string selectionTable = sUtil.CreateTempTableFromSelection(currentWin.WindowId, -1, selectionPath);
					// An empty result from CreateTempTableFromSelection is ignored, so only a real
					// table name becomes an open file.
					if (!string.IsNullOrEmpty(selectionTable))
						viewModel.SetOpenFileName(selectionTable);
				}
			}

			AttachCommandForShowOutput(viewModel);

			if (gridCreationUserControl == null)
			{
				GridCreationControl gridCreationControl = new GridCreationControl();
				gridCreationControl.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_GRIDDING;
				gridCreationUserControl = gridCreationControl;

				List<KeyValuePair<string, string>> linkopts = AddDockingProperties(
					RasterAddInConstants.RASTERADDIN_WINDOWNAME_GRIDDING,
					500,
					RasterAddInConstants.RASTERADDIN_WINDOWICON_GRIDDING);

				MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.GridCreation, gridCreationUserControl));

				gridCreationUserControl.DataContext = viewModel;
				// UserControlDataContext is kept in step with the control's DataContext in both
				// branches.
				UserControlDataContext = viewModel;

				var GridCreationMiProContainer = new NativeHandleContractInsulator(
						FrameworkElementAdapters.ViewToContractAdapter(gridCreationUserControl))
				{
					Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_GRIDDING
				};

				var miWin = new MiWindow(
						TeltaTroApplication.DockingManager.DockUserControl(
						GridCreationMiProContainer,
						Strings.WindowCaption_Gridding,
						linkopts),
						currentfilename,
						RasterAddInWindowType.GridCreation,
						RasterAddInConstants.RASTERADDIN_WINDOWNAME_GRIDDING);

				AddIn.AddToAddinWindowList(miWin);
			}
			else
			{
				((RasterContainer)((System.Windows.FrameworkElement)((System.Windows.FrameworkElement)(gridCreationUserControl as GridCreationControl)._propertyGrid.Parent).Parent).Parent).FooterVisibility = System.Windows.Visibility.Visible;
				// The reused control is rebound to the new view model after its enclosing
				// container's footer is made visible again.
				gridCreationUserControl.DataContext = viewModel;
				UserControlDataContext = viewModel;
			}
			SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_GRIDDING);

			// refresh the grid view if it is multifile
			bool? multiFileView = info?.IsMultiFileView;
			// This runs after SetActiveTab. If the multi-file input view has not been built,
			// UpdateLayout forces the control to create it so that CallActionInView is not called
			// on null.
			if (multiFileView == true)
			{
				if (viewModel.MultiInputFileUpload.MultiFileGriddingInputView == null)
					// force creation of the window
					gridCreationUserControl.UpdateLayout();

				// force the grid to display any content
				viewModel.MultiInputFileUpload.MultiFileGriddingInputView.CallActionInView();
			}
		}
	}
}
