/*
 * Opens the Line of Sight tool as a docked cross-section pane and turns map selections into
 * sight-line profiles. Execute reuses the view model returned by GetCrossSectionViewModel or
 * creates a new one, then reuses or creates, registers and docks the CrossSection control and
 * stores the pane's window id in _windowId. It then subscribes handlers to the host's window,
 * layer, window-closed, window-state and object-selection events, removing each one first so that
 * repeated runs do not stack duplicates. AddIn_MiObjSelChange turns a two-point object selection
 * into source and destination view points and adds one profile series for each visible raster
 * layer.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using Common.Commands;
    using TeltaTro.RasterEngine.Common.Events;
    using TeltaTro.RasterEngine.Common.Logging;
    using TeltaTro.RasterEngine.Common.MI;
    using TeltaTro.RasterEngine.Common.Utilities;
    using TeltaTro.RasterEngine.Common.Utilities.CrossPlatform;
    using TeltaTro.RasterEngine.Common.Utilities.CrossPlatform.Processing.Contours;
    using TeltaTro.RasterEngine.Common.Utilities.CrossPlatform.Processing.Conversion;
    using TeltaTro.RasterEngine.IO.Enums;
    using TeltaTro.RasterEngine.OM;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UI.Controls;
    using UI.Resources;
    using ViewModels;
    using ViewModels.Analysis;
    using ViewModels.Processing;

    public class LineOfSightCommand<T> : ProfilingBaseCommand<T> where T : TeltaTro.Types.IRibbonGalleryItem
    {
        /// <summary>
        /// Set when Execute has to create the view model; only then is the selection handler
        /// attached to AddIn.MiObjSelChange. Nothing resets it, so once set it stays true for later
        /// runs.
        /// </summary>
        private bool attachEventHandler;
        
        public LineOfSightCommand(RasterAddIn addIn, TeltaTro.Types.ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.LineOfSight)
        {
        }
                
        public override void Execute(object parameter)
        {
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.LineOfSight);//MI_SENSE_CODE

                System.Windows.Controls.UserControl crossSectionWindow = null;
                InValidateAddInWindowList();
                // Null means no view model exists yet, and one is built below with the marker and
                // selection callbacks. A non-null result of another type makes the cast throw, and
                // the catch below logs and displays that.
                LineOfSightViewModel viewModel = (LineOfSightViewModel)GetCrossSectionViewModel();

                if (viewModel == null)
                {
                    attachEventHandler = true;
                    viewModel = new LineOfSightViewModel(ShowMarkerOnMap, ChangeMarkerStyle, CallSelChangeHandler, true);
                }

                // When the command comes from a ribbon tool button, the lock-profile button is
                // hidden. Any other parameter, including null, shows it.
                if (parameter is TeltaTro.Types.IRibbonToolButtonControl)
                {
                    viewModel.DisplayLockProfileButton = false;
                }
                else
                {
                    viewModel.DisplayLockProfileButton = true;
                }

                viewModel.ShowPlanOutput = true;
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.LineOfSight,
                    out crossSectionWindow);
                InitVmEventHandler(viewModel);
                viewModel.TaskTile = Strings.ResourceManager.GetString("Ribbon_LineOfSight");
                viewModel.TaskDescription = Strings.ResourceManager.GetString("Ribbon_LineOfSight_TooltipDescription");
                viewModel.TaskImageName = "lineOfSightTool_16x16.png";

                if (crossSectionWindow == null)
                {
                    crossSectionWindow  = new CrossSection
                    {
                        ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_LINEOFSIGHT,
                        DataContext = viewModel
                    };

                    var dockingProperties = AddDockingProperties(
                        RasterAddInConstants.RASTERADDIN_WINDOWNAME_LINEOFSIGHT, 500,
                        RasterAddInConstants.RASTERADDIN_WINDOWICON_LINEOFSIGHT);
                    // Adds a docked-width entry taken from TabWidth to the default properties that
                    // AddDockingProperties builds.
                    dockingProperties.Add(new KeyValuePair<string, string>("DesiredWidthInDockedMode", TabWidth));
                    MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>
                        (RasterAddInWindowType.LineOfSight, crossSectionWindow));

                    var nativeHandleContractInsulator = new TeltaTro.Types.NativeHandleContractInsulator(
                        System.AddIn.Pipeline.FrameworkElementAdapters.ViewToContractAdapter(crossSectionWindow))
                    {
                        Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_LINEOFSIGHT
                    };

                    var window = new MiWindow(
                        TeltaTroApplication.DockingManager.DockUserControl(nativeHandleContractInsulator,
                            Strings.ResourceManager.GetString("WindowCaption_LineOfSight"), dockingProperties),
                        null, RasterAddInWindowType.LineOfSight, RasterAddInConstants.RASTERADDIN_WINDOWNAME_LINEOFSIGHT);
                    // On creation _windowId comes from the new MiWindow. On reuse, the else branch
                    // takes it from the first AddInWindowInfoList entry of the LineOfSight type.
                    _windowId = window.WindowId;
                    AddIn.AddToAddinWindowList(window);
                }
                else
                {
                    // The reused control gets the current view model, which is either the one
                    // found by GetCrossSectionViewModel or one just built.
                    crossSectionWindow.DataContext = viewModel;
                    foreach (var windowInfo in MiProAddInBase.AddInWindowInfoList)
                    {
                        if (windowInfo.AddInWindowType == RasterAddInWindowType.LineOfSight)
                        {
                            _windowId = windowInfo.WindowId;
                            break;
                        }
                    }
                }

                // Removing before adding leaves exactly one subscription of each handler however
                // often Execute runs. Removing a handler that is not attached does nothing.
                MiApplication.MiAppEvents.WindowActivated -= MiAppEvents_WindowActivated;
                MiApplication.MiAppEvents.WindowActivated += MiAppEvents_WindowActivated;

                // The lambdas are kept in fields so that the same delegate instance is removed and
                // re-added on each run. A fresh lambda on each run would never match the one
                // already subscribed.
                if (_windowChangedHandler == null)
                {
                    _windowChangedHandler = (o, e) =>
                    {
                        MiAppEvents_WindowChanged(o, e, viewModel);
                    };
                }

                if (_layerChangedHandler == null)
                {
                    _layerChangedHandler = (o, e) =>
                    {
                        MiAppEvents_LayerChanged(o, e, viewModel);
                    };
                }
                
                MiApplication.MiAppEvents.WindowChanged -= _windowChangedHandler;
                MiApplication.MiAppEvents.WindowChanged += _windowChangedHandler;
                MiApplication.MiAppEvents.LayerUpdated -= _layerChangedHandler;
                MiApplication.MiAppEvents.LayerUpdated += _layerChangedHandler;

                AddIn.EnableObjSelChangeHandler(true);

                MiApplication.MiAppEvents.WindowClosed -= MiAppEvents_WindowClosed;
                MiApplication.MiAppEvents.WindowClosed += MiAppEvents_WindowClosed;
                
                MiApplication.MiAppEvents.WindowStateChanged -= MiAppEventsOnWindowStateChanged;
                MiApplication.MiAppEvents.WindowStateChanged += MiAppEventsOnWindowStateChanged;

                if (_objSelChangedHandler == null)
                {
                    _objSelChangedHandler = (o, e) =>
                    {
                        AddIn_MiObjSelChange(o, e, viewModel);
                    };
                }

                if (this.attachEventHandler)
                {
                    AddIn.MiObjSelChange -= _objSelChangedHandler;
                    AddIn.MiObjSelChange += _objSelChangedHandler;
                }

                // Existing profiles are cleared first, then the MapBasic subroutine
                // SelChangedHandler is called, and only after that is the pane brought forward.
                viewModel.ClearCrossSectionSeries();
                AddIn.ThisApplication.CallMapBasicSubroutine("SelChangedHandler");
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_LINEOFSIGHT); 
            }
            catch (Exception ex)
            {
                UI.Helpers.LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }

        /// <summary>
        /// Ignores information-tool events. For an object selection, a selected object whose info
        /// contains "_LOS" while execution is allowed gets a message and menu command 304.
        /// Otherwise a profile is built only when execution is allowed and exactly two points are
        /// selected. Any other selection type removes the series for the given points.
        /// </summary>
        private void AddIn_MiObjSelChange(object sender, MiObjSelChangeEventArgs e, LineOfSightViewModel vm)
        {
            if (e.SelectionType == TableActionType.InformationTool)
            {
                return;
            }

            if (e.SelectionType == TableActionType.ObjectSelection)
            {
                if (e.SelectedObjInfo.Contains("_LOS") && vm.AllowExecution)
                {
                    vm.OnRequestMessageDisplay(new MessageUIEventArgs()
                    {
                        Message = Strings.ResourceManager.GetString("LoS_PlanSelectionError"),
                        Buttons = MessageUIButton.OK,
                        Image = MessageBoxUIImage.Information
                    });

                    MiMapBasicUtility.ExecuteMapBasicCommand("run menu command 304");
                    return;
                }

                if (!vm.AllowExecution)
                {
                    return;
                }

                // Exactly two points are needed: Points[0] becomes the source and Points[1] the
                // destination, each paired with its configured offset. One point or three points
                // leave the view model unchanged.
                if (e.Points.Count != 2)
                {
                    return;
                }

                vm.Options.SourceViewPoint =
                    new LineOfSightViewPoint(e.Points[0].X, e.Points[0].Y, vm.Options.SourceOffSet);

                vm.Options.DestinationViewPoint =
                    new LineOfSightViewPoint(e.Points[1].X, e.Points[1].Y, vm.Options.DestinationOffSet);

                // One series is added per visible raster layer, so three visible layers give three
                // profiles along the same line. With no visible layers the view points are still
                // updated, but no series is added.
                foreach (var rasterLayer in e.VisibleRasterLayers)
                {
                    if (e.SelectionType == TableActionType.InformationTool)
                    {
                        vm.UpdateCrossSectionSeries(e.Points, rasterLayer, e.SelectedObjIndex);
                    }
                    else
                    {
                        vm.AddCrossSectionSeries(e.Points, rasterLayer, e.SelectedObjIndex,
                            addPolygonSeries: false);
                    }
                }
            }
            else
            {
                vm.RemoveCrossSectionSeries(e.Points);
            }
        }
    }
}
