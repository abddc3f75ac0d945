// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A host that keeps its ribbon, status bar, backstage, windows, tables and layers in memory, so that the
    /// add-in can be loaded and run without TeltaTro Pro. It does what the add-in asks of the host and raises
    /// the host's events when its model changes.
    /// </summary>
    public partial class InMemoryTeltaTroPro : ITeltaTroPro, IRibbon, IBackStage, IBackStageOptionTab, IBackgroundTaskManager
    {
        private readonly ControlCollection _tabs;
        private readonly ControlCollection _contextualTabGroups;
        private readonly HostControlGroup _statusBar;
        private readonly HostControlGroup _aboutTab;
        private readonly HostControlGroup _optionsTab;
        private readonly List<HostTable> _tables = new List<HostTable>();
        private readonly List<HostWindow> _windows = new List<HostWindow>();
        private readonly Dictionary<IAddIn, MapBasicApplication> _addIns = new Dictionary<IAddIn, MapBasicApplication>();
        private IDockingManager _dockingManager;
        private int _lastWindowId = 100;
        private int _lastToolButtonId = 1000;

        /// <summary>
        /// Creates a host with the tabs Home, Map, Layout and Spatial, the contextual group LayerTools
        /// (tab TabLayerStyle), an empty status bar and a backstage with About and Options tabs.
        /// </summary>
        public InMemoryTeltaTroPro()
        {
            _tabs = new ControlCollection(this, (name, caption) => new RibbonTabControl(this, name, caption));
            foreach (string tab in new[] { "TabHome", "TabMap", "TabLayout", "TabSpatial" })
            {
                _tabs.Add(tab, tab.Substring(3));
            }

            _contextualTabGroups = new ControlCollection(this, (name, caption) => new ContextualTabGroup(this, name, caption));
            ((ContextualTabGroup)_contextualTabGroups.Add("LayerTools", "Layer Tools")).Tabs.Add("TabLayerStyle", "Style");
            _statusBar = new HostControlGroup(this, "StatusBar", string.Empty);
            _aboutTab = new HostControlGroup(this, "About", "About");
            _aboutTab.Controls.Add("AboutTeltaTroPro", "TeltaTro Pro", ControlType.Label);
            _optionsTab = new HostControlGroup(this, "Options", "Options");
            ExecutedMenuCommands = new List<int>();
            Tasks = new List<KeyValuePair<IBackgroundTaskTracker, bool>>();
        }

        /// <summary>
        /// The ribbon.
        /// </summary>
        public IRibbon Ribbon
        {
            get { return this; }
        }

        /// <summary>
        /// The status bar.
        /// </summary>
        public IControlGroup StatusBar
        {
            get { return _statusBar; }
        }

        /// <summary>
        /// The backstage.
        /// </summary>
        public IBackStage BackStage
        {
            get { return this; }
        }

        /// <summary>
        /// The in-memory host has no main window.
        /// </summary>
        public IntPtr MainHwnd
        {
            get { return IntPtr.Zero; }
        }

        /// <summary>
        /// Docks tool windows as windows of the model.
        /// </summary>
        public IDockingManager DockingManager
        {
            get { return _dockingManager ?? (_dockingManager = new DockingManager(this)); }
        }

        /// <summary>
        /// Runs background tasks.
        /// </summary>
        public IBackgroundTaskManager BackgroundTasks
        {
            get { return this; }
        }

        /// <summary>
        /// The tasks run so far, each with whether it was allowed to run in parallel.
        /// </summary>
        public List<KeyValuePair<IBackgroundTaskTracker, bool>> Tasks { get; }

        /// <summary>
        /// The numbers of the menu commands run so far.
        /// </summary>
        public List<int> ExecutedMenuCommands { get; }

        /// <summary>
        /// The tool button id of the armed map tool, 0 when none.
        /// </summary>
        public int CurrentCustomToolId { get; private set; }

        /// <summary>
        /// The open tables.
        /// </summary>
        public IReadOnlyList<HostTable> Tables
        {
            get { return _tables; }
        }

        /// <summary>
        /// The open windows, in opening order.
        /// </summary>
        public IReadOnlyList<HostWindow> Windows
        {
            get { return _windows; }
        }

        /// <summary>
        /// The front window, or null.
        /// </summary>
        public HostWindow FrontWindow { get; private set; }

        /// <summary>
        /// The map coordinates of the last click of a map tool.
        /// </summary>
        public Point LastClick { get; private set; }

        /// <summary>
        /// The line drawn with the last drawing map tool.
        /// </summary>
        public List<Point> DrawnLine { get; } = new List<Point>();

        /// <summary>
        /// The table of the selected objects, or null.
        /// </summary>
        public HostTable SelectionTable { get; private set; }

        /// <summary>
        /// The selected objects.
        /// </summary>
        public List<HostObject> SelectedObjects { get; } = new List<HostObject>();

        /// <summary>
        /// The point an add-in drew into the cosmetic layer (Create Point), or null.
        /// </summary>
        public Point? Marker { get; private set; }

        /// <summary>
        /// The symbol style (Set Style Symbol MakeSymbol): symbol code, RGB colour and size.
        /// </summary>
        public (int Code, int Color, int Size) Symbol { get; private set; }

        /// <inheritdoc />
        public event EventHandler<IWindowInfo> FrontWindowChanged;

        /// <inheritdoc />
        public event EventHandler<WindowActivatedEventArgs> WindowActivated;

        /// <inheritdoc />
        public event EventHandler<IWindowInfo> WindowChanged;

        /// <inheritdoc />
        public event EventHandler<IWindowInfo> WindowClosed;

        /// <inheritdoc />
        public event EventHandler<WindowStateChangedEventArgs> WindowStateChanged;

        /// <inheritdoc />
        public event EventHandler<LayerEventArgs> LayerUpdated;

        /// <inheritdoc />
        public event EventHandler<LayerSelectionEventArgs> LayerSelectionChanged;

        /// <inheritdoc />
        public event EventHandler CloseAllExecuted;

        /// <inheritdoc />
        public event EventHandler TablesClosed;

        /// <inheritdoc />
        public event EventHandler TableOpened;

        /// <summary>
        /// Loads an add-in: hands it the host and its own MapBasic application.
        /// </summary>
        public void LoadAddIn(IAddIn addIn)
        {
            var application = new MapBasicApplication(addIn);
            _addIns.Add(addIn, application);
            addIn.Initialize(this, application);
        }

        /// <summary>
        /// Unloads an add-in.
        /// </summary>
        public void UnloadAddIn(IAddIn addIn)
        {
            if (_addIns.Remove(addIn))
            {
                addIn.Unload();
            }
        }

        /// <summary>
        /// The licence of this stand-in covers no feature.
        /// </summary>
        public bool IsFeatureLicensed(string featureName)
        {
            return false;
        }

        /// <summary>
        /// Arms the map tool of a tool button.
        /// </summary>
        public void SetCurrentCustomTool(int toolButtonId)
        {
            CurrentCustomToolId = toolButtonId;
        }

        /// <summary>
        /// Runs the task now and answers its id.
        /// </summary>
        public int AddTask(IBackgroundTaskTracker tracker, bool parallel)
        {
            Tasks.Add(new KeyValuePair<IBackgroundTaskTracker, bool>(tracker, parallel));
            tracker.Run();
            return Tasks.Count;
        }

        /// <summary>
        /// Opens a table.
        /// </summary>
        public HostTable OpenTable(string alias, string tabFile, TableKind kind, string imageFile = null, bool isRasterHandlerUsed = false)
        {
            var table = new HostTable(alias, tabFile, kind, imageFile, isRasterHandlerUsed);
            _tables.Add(table);
            TableOpened?.Invoke(this, EventArgs.Empty);
            return table;
        }

        /// <summary>
        /// Closes a table: its layers leave their map windows.
        /// </summary>
        public void CloseTable(string alias)
        {
            HostTable table = GetTable(alias);
            foreach (HostWindow window in _windows.ToList())
            {
                for (int layer = window.Layers.Count; layer > 0; layer--)
                {
                    if (window.Layers[layer - 1].Table == table)
                    {
                        RemoveLayer(window.WindowId, layer);
                    }
                }
            }

            _tables.Remove(table);
            TablesClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens a map window showing the tables, the first on top, and brings it to the front.
        /// </summary>
        public HostWindow OpenMapWindow(string name, params string[] aliases)
        {
            HostWindow window = OpenWindow(WindowType.Map, name);
            window.Layers.AddRange(aliases.Select(x => new HostLayer(GetTable(x), false)));
            SetFrontWindow(window.WindowId);
            return window;
        }

        /// <summary>
        /// Adds a layer on top of a map window and answers its number.
        /// </summary>
        public int AddLayer(int windowId, string alias, bool isThematic = false)
        {
            HostWindow window = GetWindow(windowId);
            window.Layers.Insert(0, new HostLayer(GetTable(alias), isThematic));
            LayerUpdated?.Invoke(this, new LayerEventArgs(LayerEventTypes.Added, window, 1));
            return 1;
        }

        /// <summary>
        /// Removes (or unloads) a layer of a map window.
        /// </summary>
        public void RemoveLayer(int windowId, int layerNumber, LayerEventTypes eventType = LayerEventTypes.Removed)
        {
            HostWindow window = GetWindow(windowId);
            window.Layers.RemoveAt(layerNumber - 1);
            LayerUpdated?.Invoke(this, new LayerEventArgs(eventType, window, layerNumber));
        }

        /// <summary>
        /// Shows or hides a layer of a map window.
        /// </summary>
        public void SetLayerVisible(int windowId, int layerNumber, bool visible)
        {
            HostWindow window = GetWindow(windowId);
            window.Layers[layerNumber - 1].IsVisible = visible;
            WindowChanged?.Invoke(this, window);
        }

        /// <summary>
        /// Selects layers in the layer list: window id and layer number (-1 for a window with none).
        /// </summary>
        public void SelectLayers(params KeyValuePair<int, int>[] items)
        {
            LayerSelectionChanged?.Invoke(this, new LayerSelectionEventArgs(items));
        }

        /// <summary>
        /// Brings a window to the front and activates it.
        /// </summary>
        public void SetFrontWindow(int windowId)
        {
            FrontWindow = GetWindow(windowId);
            FrontWindowChanged?.Invoke(this, FrontWindow);
            WindowActivated?.Invoke(this, new WindowActivatedEventArgs(FrontWindow));
        }

        /// <summary>
        /// Docks, floats or hides a window.
        /// </summary>
        public void SetWindowState(int windowId, WindowDockState state)
        {
            HostWindow window = GetWindow(windowId);
            window.DockState = state;
            WindowStateChanged?.Invoke(this, new WindowStateChangedEventArgs(window, state));
        }

        /// <summary>
        /// Closes a window; the last opened remaining window comes to the front.
        /// </summary>
        public void CloseWindow(int windowId)
        {
            HostWindow window = GetWindow(windowId);
            _windows.Remove(window);
            WindowClosed?.Invoke(this, window);
            if (FrontWindow == window)
            {
                FrontWindow = _windows.LastOrDefault();
                FrontWindowChanged?.Invoke(this, FrontWindow);
            }
        }

        /// <summary>
        /// The Close All command: closes the map windows and all tables.
        /// </summary>
        public void CloseAll()
        {
            foreach (HostWindow window in _windows.Where(x => x.WindowType == WindowType.Map).ToList())
            {
                CloseWindow(window.WindowId);
            }

            _tables.Clear();
            TablesClosed?.Invoke(this, EventArgs.Empty);
            CloseAllExecuted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A click of a map tool at a map coordinate.
        /// </summary>
        public void ClickMap(double x, double y)
        {
            LastClick = new Point(x, y);
        }

        /// <summary>
        /// Selects objects of a vector table (none: empty selection) and calls the SelChangedHandler of each
        /// add-in's MapBasic application that has one.
        /// </summary>
        public void SelectObjects(string alias, params int[] objectIds)
        {
            SelectionTable = GetTable(alias);
            SelectedObjects.Clear();
            SelectedObjects.AddRange(SelectionTable.Objects.Where(x => objectIds.Contains(x.Id)));
            foreach (MapBasicApplication application in _addIns.Values.ToList())
            {
                application.CallHandler("SelChangedHandler");
            }
        }

        /// <summary>
        /// Opens a window of the model.
        /// </summary>
        public HostWindow OpenWindow(WindowType windowType, string name)
        {
            var window = new HostWindow(++_lastWindowId, windowType, name);
            _windows.Add(window);
            return window;
        }

        /// <summary>
        /// Creates a control of the given type, as the host's control collections do.
        /// </summary>
        public HostControl CreateControl(ControlType type, string name, string caption)
        {
            switch (type)
            {
                case ControlType.Button:
                    return new ButtonControl(name, caption);
                case ControlType.ToolButton:
                    return new ToolButtonControl(name, caption, ++_lastToolButtonId);
                case ControlType.GalleryControl:
                    return new GalleryControl(this, name, caption);
                case ControlType.GalleryItem:
                    return new GalleryItemControl(name, caption);
                case ControlType.StackPanel:
                    return new StackPanelControl(this, name, caption);
                case ControlType.Custom:
                    return CreateCustomControl(name, caption);
                case ControlType.Split:
                    return new SplitControl(this, name, caption);
                case ControlType.DropDown:
                    return new DropDownControl(this, name, caption);
                default:
                    return new HostControl(name, caption);
            }
        }

        private static HostControl CreateCustomControl(string name, string caption)
        {
            // Kept apart: a custom control hosts System.AddIn content, which is not there under Mono.
            return new CustomControl(name, caption);
        }

        private HostTable GetTable(string alias)
        {
            HostTable table = _tables.FirstOrDefault(x => string.Equals(x.Alias, alias, StringComparison.OrdinalIgnoreCase));
            if (table == null)
            {
                throw new InvalidOperationException("Table " + alias + " is not open.");
            }

            return table;
        }

        private HostWindow GetWindow(int windowId)
        {
            HostWindow window = _windows.FirstOrDefault(x => x.WindowId == windowId);
            if (window == null)
            {
                throw new InvalidOperationException("Window " + windowId + " does not exist.");
            }

            return window;
        }

        IRibbonTabCollection IRibbon.Tabs
        {
            get { return _tabs; }
        }

        IRibbonContextualTabGroupCollection IRibbon.ContextualTabGroups
        {
            get { return _contextualTabGroups; }
        }

        IBackStageTabItem IBackStage.GetBackStageTab(BackStageTabs tab)
        {
            return tab == BackStageTabs.About ? _aboutTab : _optionsTab;
        }

        IBackStageOptionTab IBackStage.GetBackStageOptionTab()
        {
            return this;
        }

        ITeltaTroControl IBackStageOptionTab.AddOption(string groupName, string name, string caption, string description, ControlType type)
        {
            var group = (HostControlGroup)(_optionsTab.Controls[groupName] ?? _optionsTab.Controls.Add(groupName, description, ControlType.StackPanel));
            return group.Controls.Add(name, caption, type);
        }

        void IBackStageOptionTab.RemoveOption(ITeltaTroControl control, string groupName)
        {
            (_optionsTab.Controls[groupName] as HostControlGroup)?.Controls.Remove(control);
        }
    }
}
