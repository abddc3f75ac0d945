using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Common;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Docked cross-section tool. Each Execute reuses one user control and re-wires the application
    /// event handlers onto the current view model.
    /// </summary>
    public class CrossSectionCommand<T> : ProfilingBaseCommand<T> where T : IRibbonGalleryItem
    {
        /// <summary>
        /// The initial constructor.
        /// </summary>
        /// <param name="addIn">The add in object</param>
        /// <param name="miApplication">The TeltaTro Application object use to interact with TeltaTro Pro</param>
        /// <param name="ribbonButton">The ribbon button used to activate the Add In Window</param>
        public CrossSectionCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.CrossSection) { }

        /// <summary>
        /// Displays the Cross Section window.
        /// </summary>
        public override void Execute(object parameter)
        {
            try
            {
            WriteToMiSense_ToolOpened(RasterAddInWindowType.CrossSection);


            UserControl userControl = null;

            // first remove any invalid handles from the list.
            InValidateAddInWindowList();

            //initialize the view model and set up event handlers
            CrossSectionViewModel vm = (CrossSectionViewModel)GetCrossSectionViewModel();
            // An existing cross-section view model is reused when one is found. Otherwise a new
            // one is wired to the marker and selection callbacks.
            if (vm == null)
                vm = new CrossSectionViewModel(ShowMarkerOnMap, ChangeMarkerStyle, CallSelChangeHandler, false);

            //ribbon button cross-section and second icon in profile section
            vm.DisplayLockProfileButton = parameter is IRibbonToolButtonControl ? false : true;

            // check to see if we already have a UserControl
            RasterUserControlList.TryGetValue(RasterAddInWindowType.CrossSection, out userControl);

            InitVmEventHandler(vm);

            // init the view model
            vm.TaskTile = Strings.ResourceManager.GetString("Ribbon_CrossSection");
            vm.TaskDescription = Strings.ResourceManager.GetString("Ribbon_CrossSection_TooltipDescripton");
            vm.TaskImageName = "crossSectionTool_16x16.png";

            
           
            // first create the usercontrol if this is the first time loading
            if (userControl == null)
            {
                // Create a new addin window
                userControl = new Controls.CrossSection
                {
                    ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CROSSSECTION,
                    DataContext = vm
                };

                // docking properties for the addin window
                var settings = AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CROSSSECTION, 500,
                    RasterAddInConstants.RASTERADDIN_WINDOWICON_CROSSSECTION);
                // The width entry is appended after AddDockingProperties, so it travels with the
                // rest of the docking settings.
                settings.Add(new KeyValuePair<string, string>("DesiredWidthInDockedMode", TabWidth));

                // add it to the userInterface list
                MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, UserControl>(RasterAddInWindowType.CrossSection, userControl));


                // insulate the remote UI object
                var uiObj = new TeltaTro.Types.NativeHandleContractInsulator(FrameworkElementAdapters.ViewToContractAdapter(userControl)) { Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CROSSSECTION };

                // create a miwindow and save the window id
                var window = new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(uiObj, Strings.ResourceManager.GetString("WindowCaption_CrossSection"), settings), null, RasterAddInWindowType.CrossSection, RasterAddInConstants.RASTERADDIN_WINDOWNAME_CROSSSECTION);
                // The window id comes from the newly docked window here. In the else branch it is
                // recovered from the first CrossSection entry in the add-in window list.
                _windowId = window.WindowId;
                AddIn.AddToAddinWindowList(window);
            }
            else
            {

                // if we already have a UserControl set the data context to the newly created view model and show it.
                userControl.DataContext = vm;

                // If no CrossSection entry is found, _windowId keeps its previous value.
                foreach (IMiWindow w in MiProAddInBase.AddInWindowInfoList)
                {
                    if (w.AddInWindowType == RasterAddInWindowType.CrossSection)
                    {
                        _windowId = w.WindowId;
                        break;
                    }
                }
            }

            // Each handler is removed before it is added, so repeated Execute calls leave exactly
            // one subscription per event.
            MiApplication.MiAppEvents.WindowActivated -= MiAppEvents_WindowActivated;
            MiApplication.MiAppEvents.WindowActivated += MiAppEvents_WindowActivated;

            // The lambdas are cached in fields so the same delegate instance can be unsubscribed
            // next time. A fresh lambda would never match on -=, and handlers would pile up. Each
            // lambda keeps the vm captured on the call that created it.
            if (_windowChangedHandler == null)
                _windowChangedHandler = (o, e) => MiAppEvents_WindowChanged(o, e, vm);
            if (_layerChangedHandler == null)
                _layerChangedHandler = (o, e) => MiAppEvents_LayerChanged(o, e, vm);
            MiApplication.MiAppEvents.WindowChanged -= _windowChangedHandler;
            MiApplication.MiAppEvents.WindowChanged += _windowChangedHandler;
            MiApplication.MiAppEvents.LayerUpdated -= _layerChangedHandler;
            MiApplication.MiAppEvents.LayerUpdated += _layerChangedHandler;

            // Object selection change notifications are enabled before the handler is attached
            // below.
            AddIn.EnableObjSelChangeHandler(true);
            MiApplication.MiAppEvents.WindowClosed -= MiAppEvents_WindowClosed;
            MiApplication.MiAppEvents.WindowClosed += MiAppEvents_WindowClosed;
            MiApplication.MiAppEvents.WindowStateChanged -= MiAppEventsOnWindowStateChanged;
            MiApplication.MiAppEvents.WindowStateChanged += MiAppEventsOnWindowStateChanged;
            if (_objSelChangedHandler == null)
                _objSelChangedHandler = (o, e) => this.AddIn_MiObjSelChange(o, e, vm);
            AddIn.MiObjSelChange -= _objSelChangedHandler;
            AddIn.MiObjSelChange += _objSelChangedHandler;

            //clean the graph and CS line
            vm.ClearCrossSectionSeries();
            // This is called after the clear, so anything it triggers is drawn onto an empty
            // graph.
            AddIn.ThisApplication.CallMapBasicSubroutine("SelChangedHandler");

            // activate it
            SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CROSSSECTION);
            }
            catch (Exception ex)
            {
                TeltaTro.RasterEngine.UI.Helpers.LogUtil.WriteLog(ex);
                TeltaTro.RasterEngine.OM.MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }

        /// <summary>
        /// Add and Chg selections of a line or polygon produce one series per visible raster layer.
        /// Chg updates an existing series and Add creates a new one. Add or Chg of any other object
        /// type is ignored. Every other selection type removes the series for e.Points.
        /// </summary>
        private void AddIn_MiObjSelChange(object sender, MiObjSelChangeEventArgs e, CrossSectionViewModel vm)
        {            
            if (e.SelectionType == TableActionType.Add || e.SelectionType == TableActionType.Chg)
            {
                if (!(e.ObjectType == MapBasicEnums.OBJ_INFO_TYPE.OBJ_LINE || e.ObjectType == MapBasicEnums.OBJ_INFO_TYPE.OBJ_POLYGON))
                    return;

                foreach (string layer in e.VisibleRasterLayers)
                {
                    if (e.SelectionType == TableActionType.Chg)
                    {
                        vm.UpdateCrossSectionSeries(e.Points, layer, e.SelectedObjIndex);
                    }
                    else
                    {
                        vm.AddCrossSectionSeries(e.Points, layer, e.SelectedObjIndex, e.IsObjSelectionInvalid);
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
