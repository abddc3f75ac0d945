/*
 * Opens or reuses the docked hill-shade panel and seeds its view model from the active window's
 * layers. Execute reads the active window's document name. It drops that window when no files are
 * recorded as opened and no listed window has that name. It then walks the window's tables: raster
 * images are added to OpenedFileNames, and the first one becomes the default input. Tables using a
 * raster handler are collected as linked files. The panel is created, registered and docked on
 * first use, otherwise rebound. In both cases the command subscribes to RequestNewDocumentWindow
 * before activating the tab. Errors are logged and shown.
 */
using System.Windows.Controls;
using TeltaTro.RasterEngine.OM;
using System.Collections.Generic;
using TeltaTro.RasterEngine.UI.Controls;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.IO;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;
using System.AddIn.Pipeline;
using System;
using System.Linq;
using TeltaTro.RasterEngine.UI.Helpers;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
	public class HillShadeCommand<T> : AddInCommandBase<T> where T : ICommandControl
	{
		public HillShadeCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
			: base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.HillShade)
		{
		}

		public override void Execute(object parameter)
		{
			try
			{
				WriteToMiSense_ToolOpened(RasterAddInWindowType.HillShade);
				InValidateAddInWindowList();
				UserControl hillShadeControl;

				IMiWindow hsWin = MiUtility.Instance.CurrentActiveWindow as IMiWindow;
				var currentfilename = hsWin == null ? "" : hsWin.WindowDocumentName;
				// Example: no files opened yet and no entry in WindowList has the active document
				// name, so hsWin becomes null and no layers are read.
				if (OpenedFileNames.Count == 0)
				{
					if (!MiUtility.Instance.WindowList.Any(x => x != null && x.WindowDocumentName == currentfilename))
					{
						hsWin = null;
					}
				}

				MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.HillShade, out hillShadeControl);

				string rasterFile = null;
				List<string> linkedFiles = new List<string>();

				if (hsWin != null)
				{
					foreach (IMiTable mi in MiUtility.Instance.TablesInWindow(hsWin))
					{
						if (mi.IsRasterImage)
						{
							if (!OpenedFileNames.Contains(mi.ImageFileName))
							{
								OpenedFileNames.Add(mi.ImageFileName);
							}
							// Only the first raster image found becomes the default input file.
							if (string.IsNullOrEmpty(rasterFile))
							{
								rasterFile = mi.ImageFileName;
							}
						}
						// This check is separate from IsRasterImage, so a table can be both
						// recorded as opened and listed as linked.
						if (mi.IsRasterHandlerUsed)
						{
							linkedFiles.Add(mi.ImageFileName);
						}
					}
				}

				// The linked-files constructor is used only when the window exists and has a
				// non-empty document name; otherwise the parameterless one is used.
				HillShadeVm vm = (hsWin != null) && !string.IsNullOrEmpty(hsWin.WindowDocumentName) ? new HillShadeVm(linkedFiles) : new HillShadeVm();
				if (!string.IsNullOrEmpty(rasterFile))
				{
					vm.RecentInputFileUpload.EditableText = rasterFile;
				}

				vm.OpenedFileNames = new System.Collections.ObjectModel.ObservableCollection<string>(OpenedFileNames);
				// The input is preselected only when the active document is among the opened
				// files.
				if (hsWin != null && !string.IsNullOrEmpty(currentfilename) && OpenedFileNames.Contains(currentfilename))
					vm.SelectInputGridItem(currentfilename);

				if (hillShadeControl == null)
				{
					HillShade hillShade = new HillShade();
					hillShade.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_HILLSHADE;
					hillShadeControl = hillShade;
					// int.Parse throws if the resource string is not an integer, and the catch
					// below reports that error.
					int panelWidth = int.Parse(Strings.Default_HillShadeDockPanel_Width);
					List<KeyValuePair<string, string>> linkopts = AddDockingProperties(
						RasterAddInConstants.RASTERADDIN_WINDOWNAME_HILLSHADE,
						panelWidth,
						"sunShadeTool_16x16.png");

					MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.HillShade, hillShadeControl));

					hillShadeControl.DataContext = vm;
					UserControlDataContext = vm;
					// The handler is attached on every run, in this branch and in the reuse
					// branch, to the view model just created.
					UserControlDataContext.RequestNewDocumentWindow += UserControlDataContext_RequestNewDocumentWindow;

					var hillshadingMiProContainer = new NativeHandleContractInsulator(
							FrameworkElementAdapters.ViewToContractAdapter(hillShadeControl))
					{
						Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_HILLSHADE
					};

					var miWin = new MiWindow(
							TeltaTroApplication.DockingManager.DockUserControl(
							hillshadingMiProContainer,
							Strings.WindowCaption_Hillshade,
							linkopts),
							currentfilename,
							RasterAddInWindowType.HillShade,
							RasterAddInConstants.RASTERADDIN_WINDOWNAME_HILLSHADE);

					AddIn.AddToAddinWindowList(miWin);
				}
				else
				{
					hillShadeControl.DataContext = vm;
					UserControlDataContext = vm;
					UserControlDataContext.RequestNewDocumentWindow += UserControlDataContext_RequestNewDocumentWindow;
				}

				SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_HILLSHADE);
			}
			catch (Exception e)
			{
				LogUtil.WriteLog(e);
				MiApplication.ExceptionUtility.DisplayMessage(e);
			}
		}
	}
}
