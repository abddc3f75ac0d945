/*
 * Gates a profiling-style ribbon command on the active raster and connects a docked profiling
 * panel to host application events. CanExecute looks up the active file in the global raster list.
 * Helpers fetch the panel's ProfilingBaseVM from the shared control map by this command's window
 * type, push the marker's style and position to the add-in, and call named MapBasic subroutines.
 * Event handlers track which map window is active. When the window whose id is held in _windowId
 * is closed or hidden, they unsubscribe the handlers from the application events. Nothing here
 * sets _windowId or subscribes the handlers, so whoever does must add the same delegate instances
 * for these removals to match.
 */
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.IO;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WindowType = TeltaTro.Types.WindowType;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    public class ProfilingBaseCommand<T> : AddInCommandBase<T> where T : TeltaTro.Types.IRibbonGalleryItem
    {
        #region protected members

        protected const string TabWidth = "550";

        /// <summary>
        /// A handler for window change events
        /// </summary>
        protected EventHandler<IWindowInfo> _windowChangedHandler = null;

        /// <summary>
        /// A handler for layer change events
        /// </summary>
        protected EventHandler<LayerEventArgs> _layerChangedHandler = null;

        /// <summary>
        /// A handler for objection Selection Change events
        /// </summary>
        protected EventHandler<TeltaTro.RasterEngine.OM.MiObjSelChangeEventArgs> _objSelChangedHandler = null;

        /// <summary>
        /// Starts at -1, so WindowClosedOrHidden ignores every close or hide event until this is
        /// given the id of the window to watch, unless a window itself reports id -1.
        /// </summary>
        protected int _windowId = -1;

        #endregion

        #region contructor

        public ProfilingBaseCommand(RasterAddIn addIn, TeltaTro.Types.ITeltaTroPro teltaTroApplication, T ribbonButton, RasterAddInWindowType addInWindowType)
            : base(addIn, teltaTroApplication, ribbonButton, addInWindowType)
        {

        }

        #endregion

        #region privates

        /// <summary>
        /// Set by MiAppEvents_WindowActivated: true while a non-map window is active, which makes
        /// MiAppEvents_WindowChanged return at once.
        /// </summary>
        private bool _ignoreWindowChangedEvents = false;
        /// <summary>
        /// Id of the last activated map window; the default 0 means none seen yet, so the first map
        /// activation records its id without clearing AddIn.ObjectIdDict.
        /// </summary>
        private int _previousActiveViewWindowId;

        #endregion

        #region public member functions

        /// <summary>
        /// Enabled only when the active file matches a loaded raster by exact FileName and that
        /// raster's first field is of type BitValueMask; an empty name, no match or an empty field
        /// list all give false. Only the first field is checked, so a raster whose mask field is
        /// not first stays disabled.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            var hasOneRaster = false;

            var rasterName = AddInRibbon.GetActiveFileName();

            if (!string.IsNullOrEmpty(rasterName))
            {
                var raster =
                    TeltaTro.RasterEngine.UI.ViewModels.CommonVM.GlobalRasterContainer.GlobalRasterList.FirstOrDefault(
                        x => x.FileName == rasterName);

                RasterFieldViewModel rasterField = null;

                if (raster != null)
                {
                    rasterField = raster.FieldList.FirstOrDefault();
                }

                hasOneRaster = rasterField != null && rasterField.FieldType.Equals(RasterFieldType.BitValueMask);
            }

            return hasOneRaster;
        }

        #endregion

        #region protected members

        /// <summary>
        ///GetCrossSectionViewModel
        /// </summary>
        /// <returns></returns>
        protected ProfilingBaseVM GetCrossSectionViewModel()
        {
            System.Windows.Controls.UserControl userControl;
            // Lookup is by this command's RasterAddInWindowType; the method returns null both when
            // no control is registered and when its DataContext is not a ProfilingBaseVM.
            MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType, out userControl);
            if (userControl != null)
            {
                var vm = userControl.DataContext as ProfilingBaseVM;
                if (vm != null)
                {
                    return vm;
                }
            }

            return null;
        }

        /// <summary>
        /// Change Marker's style
        /// </summary>
        /// <param name="vm"></param>
        protected void ChangeMarkerStyle(RasterEngine.UI.ViewModels.ProfilingBaseVM vm)
        {
            if (vm == null)
                return;

            // When the marker option is off, no style change is sent at all.
            if (!vm.Options.ShowMarkerOnMap.IsShown)
            {
                return;
            }
            var color = vm.Options.ShowMarkerOnMap.FillColor;

            // The symbol character is turned into its Unicode code point, for example 'A' gives
            // 65, and sent with the marker size and the fill color's red, green and blue bytes.
            AddIn.ChangeSymbolStyle(char.ConvertToUtf32(vm.Options.ShowMarkerOnMap.SelectedSymbolCharCode.ToString(), 0),
                vm.Options.ShowMarkerOnMap.Size, color.R, color.G, color.B);
        }

        /// <summary>
        /// Call map basic subroutine: SelChangedHandler
        /// </summary>
        protected void CallSelChangeHandler()
        {
            AddIn.ThisApplication.CallMapBasicSubroutine("SelChangedHandler");
        }


        /// <summary>
        /// Shows the marker on map.
        /// </summary>
        /// <param name="vm">The vm.</param>
        /// <param name="p">The point of center</param>
        protected void ShowMarkerOnMap(RasterEngine.UI.ViewModels.ProfilingBaseVM vm, Point? p)
        {
            if (vm == null)
                return;

            // A hidden marker option still calls the add-in, passing null instead of returning
            // silently.
            if (!vm.Options.ShowMarkerOnMap.IsShown)
            {
                AddIn.ShowMarkerOnMap(null);
                return;
            }

            TeltaTro.RasterEngine.OM.MiPoint point = null;
            // A null p also reaches the add-in as a null point, the same value used when the
            // option is off.
            if (p != null)
            {
                point = new TeltaTro.RasterEngine.OM.MiPoint(p.Value.X, p.Value.Y);
            }

            AddIn.ShowMarkerOnMap(point);
        }
        #endregion

        #region protected implementaion

        protected void MiAppEvents_WindowActivated(object sender, TeltaTro.Types.WindowActivatedEventArgs e)
        {
            // Only map windows count as views; activating any other window type sets the ignore
            // flag until a map is activated again.
            if (e.ActivatedWinInfo.WindowType == WindowType.Map)
            {
                if (_previousActiveViewWindowId != e.ActivatedWinInfo.WindowId)
                {
                    // Moving from one map window to a different one clears AddIn.ObjectIdDict; the
                    // first map activation (previous id 0) and re-activating the same map leave it
                    // untouched.
                    if (_previousActiveViewWindowId != 0)
                    {
                        AddIn.ObjectIdDict.Clear();
                    }
                    _previousActiveViewWindowId = e.ActivatedWinInfo.WindowId;
                }
                _ignoreWindowChangedEvents = false;
            }
            else
                _ignoreWindowChangedEvents = true;

        }

        protected void MiAppEvents_WindowChanged(object sender, TeltaTro.Types.IWindowInfo e, ProfilingBaseVM vm)
        {
            if (_ignoreWindowChangedEvents)
                return; //if the active window has changed to a non view window


        }

        protected void MiAppEvents_LayerChanged(object o, LayerEventArgs e, ProfilingBaseVM vm)
        {
            // Order matters: series are cleared first, then the host subroutine runs, then the VM
            // updates series selection after that call returns. vm is not checked for null here.
            vm.ClearCrossSectionSeries();
            AddIn.ThisApplication.CallMapBasicSubroutine("UpdateSelectedObjs");
            vm.UpdateSeriesSelection();
        }

        protected void MiAppEventsOnWindowStateChanged(object sender, WindowStateChangedEventArgs windowStateChangedEventArgs)
        {
            var windowId = windowStateChangedEventArgs.WinInfo.WindowId;

            // Only a change to Hidden leads to teardown; any other new dock state is ignored.
            if (windowStateChangedEventArgs.NewWindowState != WindowDockState.Hidden)
                return;

            WindowClosedOrHidden(windowId);
        }

        protected void MiAppEvents_WindowClosed(object sender, TeltaTro.Types.IWindowInfo e)
        {
            var windowId = e.WindowId;

            WindowClosedOrHidden(windowId);
        }

        /// <summary>
        /// Shared teardown for close and hide. It acts only when the id matches _windowId. It then
        /// disables the add-in's selection-change handler, removes the handlers from the
        /// application events, and nulls _objSelChangedHandler. Removal works only when each
        /// delegate equals the one that was added, meaning the same target and method. That holds
        /// automatically for the method groups, and for the stored fields it holds when they still
        /// hold the added instances.
        /// </summary>
        private void WindowClosedOrHidden(int windowId)
        {
            if (_windowId != windowId)
                return;

            AddIn.EnableObjSelChangeHandler(false);
            MiApplication.MiAppEvents.WindowClosed -= MiAppEvents_WindowClosed;
            MiApplication.MiAppEvents.WindowStateChanged -= MiAppEventsOnWindowStateChanged;
            MiApplication.MiAppEvents.WindowChanged -= _windowChangedHandler;
            MiApplication.MiAppEvents.LayerUpdated -= this._layerChangedHandler;
            MiApplication.MiAppEvents.WindowActivated -= MiAppEvents_WindowActivated;
            AddIn.MiObjSelChange -= _objSelChangedHandler;
            _objSelChangedHandler = null;
        }

        #endregion
    }
}
