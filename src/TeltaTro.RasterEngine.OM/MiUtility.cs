using System;
using System.Collections.Generic;
using System.Linq;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// The host's windows, tables and layer selection as the add-in sees them.
    /// </summary>
    public class MiUtility
    {
        private static readonly MiUtility MiUtilityInstance = new MiUtility();

        private MiUtility()
        {
        }

        /// <summary>
        /// The one instance.
        /// </summary>
        public static MiUtility Instance
        {
            get { return MiUtilityInstance; }
        }

        /// <summary>
        /// Raised when the host's front window changes.
        /// </summary>
        public event EventHandler<IWindowInfo> FrontWindowChangedEvent;

        /// <summary>
        /// Raised when the layers selected in the host's layer list change.
        /// </summary>
        public event EventHandler LayerSelectionChangedEvent;

        /// <summary>
        /// Raised when the host has closed its last table.
        /// </summary>
        public event EventHandler ClosedAllTablesEvent;

        /// <summary>
        /// Raised when the host opens a table and when it closes tables.
        /// </summary>
        public event EventHandler<TableActionEventAgrs> TableAddRemoveEvent;

        /// <summary>
        /// The host's front window, an <see cref="IMiWindow"/>, or null.
        /// </summary>
        public object CurrentActiveWindow
        {
            get
            {
                int frontWindowId = int.Parse(MiMapBasicUtility.GetFrontWindowId);
                return frontWindowId == 0 ? null : new MiWindow(frontWindowId);
            }
        }

        /// <summary>
        /// The host's open windows.
        /// </summary>
        public List<MiWindow> WindowList
        {
            get
            {
                int count = int.Parse(MiMapBasicUtility.EvalMapBasicCommand("NumWindows()"));
                return Enumerable.Range(1, count)
                    .Select(i => new MiWindow(int.Parse(MiMapBasicUtility.EvalMapBasicCommand(string.Format("WindowID({0})", i)))))
                    .ToList();
            }
        }

        /// <summary>
        /// The host's open tables.
        /// </summary>
        public List<IMiTable> TableList
        {
            get
            {
                int count = int.Parse(MiMapBasicUtility.EvalMapBasicCommand("NumTables()"));
                return Enumerable.Range(1, count).Select(i => (IMiTable)new MiTable(i)).ToList();
            }
        }

        /// <summary>
        /// The layers last selected in the host's layer list: window id and layer numbers; null before any selection.
        /// </summary>
        public List<Tuple<int, List<int>>> SelectedLayers { get; private set; }

        /// <summary>
        /// The tables shown as layers of the window.
        /// </summary>
        public IEnumerable<IMiTable> TablesInWindow(IMiWindow window)
        {
            MiWindow mapWindow = window as MiWindow ?? new MiWindow(window.WindowId);
            return TableList.Where(t => mapWindow.AssociatedLayers.Any(l => l.LayerName == t.TableAlias));
        }

        /// <summary>
        /// Called once the add-in has started: from now on the host's happenings reach the add-in's handlers.
        /// </summary>
        public void OnAddInLoaded(EventArgs e)
        {
            MiApplication.MiAppEvents.FrontWindowChanged += (sender, window) => FrontWindowChangedEvent?.Invoke(this, window);
            MiApplication.MiAppEvents.LayerSelectionChanged += OnLayerSelectionChanged;
            MiApplication.MiAppEvents.TablesClosed += OnTablesClosed;
            MiApplication.MiAppEvents.TableOpened += (sender, args) => TableAddRemoveEvent?.Invoke(this, new TableActionEventAgrs());
        }

        private void OnLayerSelectionChanged(object sender, LayerSelectionEventArgs e)
        {
            SelectedLayers = e.Items.GroupBy(x => x.Key)
                .Select(x => Tuple.Create(x.Key, x.Where(v => v.Value != -1).Select(v => v.Value).ToList()))
                .ToList();
            LayerSelectionChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnTablesClosed(object sender, EventArgs e)
        {
            TableAddRemoveEvent?.Invoke(this, new TableActionEventAgrs());
            if (MiMapBasicUtility.EvalMapBasicCommand("NumTables()") == "0")
            {
                ClosedAllTablesEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
