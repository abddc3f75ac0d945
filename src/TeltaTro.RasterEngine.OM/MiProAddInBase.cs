using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// The add-in as the host loads it: keeps the host and the add-in's MapBasic application, starts and stops
    /// the add-in, keeps the tool windows it docked, and announces the host's selection to the profile tools.
    /// </summary>
    public abstract class MiProAddInBase : IAddIn
    {
        private static readonly List<MiWindow> AddInWindows = new List<MiWindow>();
        private readonly Dictionary<int, MiObjSelChangeEventArgs> _announced = new Dictionary<int, MiObjSelChangeEventArgs>();
        private string _selectionTable;
        private bool _objSelChangeEnabled;

        /// <summary>
        /// Raised for each object that is selected, or that left the selection (type 0), while enabled.
        /// </summary>
        public event EventHandler<MiObjSelChangeEventArgs> MiObjSelChange;

        /// <summary>
        /// The row ids of the announced selected objects with their object index.
        /// </summary>
        public Dictionary<int, int> ObjectIdDict { get; } = new Dictionary<int, int>();

        /// <summary>
        /// The tool windows the add-in docked, by kind.
        /// </summary>
        public static IDictionary<RasterAddInWindowType, UserControl> RasterUserControlList
        {
            get { return UserControls.List; }
        }

        /// <summary>
        /// The host windows of the tool windows the add-in docked.
        /// </summary>
        public static List<MiWindow> AddInWindowInfoList
        {
            get { return AddInWindows; }
        }

        /// <summary>
        /// The add-in's MapBasic application.
        /// </summary>
        public IMapBasicApplication ThisApplication { get; private set; }

        /// <summary>
        /// Called by the host when it loads the add-in.
        /// </summary>
        public void Initialize(ITeltaTroPro teltaTroApplication, IMapBasicApplication thisApplication)
        {
            MiApplication.MiApp = teltaTroApplication;
            ThisApplication = thisApplication;
            AddIn_StartUp();
        }

        /// <summary>
        /// Called by the host when it unloads the add-in.
        /// </summary>
        public void Unload()
        {
            AddIn_ShutDown();
        }

        /// <summary>
        /// Called by the host for the add-in's About.
        /// </summary>
        public void About()
        {
            RasterAddIn_About();
        }

        /// <summary>
        /// Called by the host for the add-in's help.
        /// </summary>
        public void Help()
        {
            RasterAddIn_Help();
        }

        /// <summary>
        /// Starts the add-in.
        /// </summary>
        public abstract void AddIn_StartUp();

        /// <summary>
        /// Shows the add-in's About.
        /// </summary>
        public abstract void RasterAddIn_About();

        /// <summary>
        /// Shows the add-in's help.
        /// </summary>
        public abstract void RasterAddIn_Help();

        /// <summary>
        /// Stops the add-in: its tool windows are forgotten.
        /// </summary>
        public virtual void AddIn_ShutDown()
        {
            RasterUserControlList.Clear();
            AddInWindows.Clear();
        }

        /// <summary>
        /// Keeps a tool window the add-in docked.
        /// </summary>
        public void AddToAddinWindowList(MiWindow window)
        {
            AddInWindows.Add(window);
        }

        /// <summary>
        /// Turns the announcing of selection changes (<see cref="MiObjSelChange"/>) on or off.
        /// </summary>
        public void EnableObjSelChangeHandler(bool enable)
        {
            _objSelChangeEnabled = enable;
        }

        /// <summary>
        /// MapBasic handler the host calls when its selection changes: announces the selection.
        /// </summary>
        public void SelChangedHandler()
        {
            AnnounceSelection();
        }

        /// <summary>
        /// MapBasic subroutine: announces the selected objects again (e.g. after the layers changed).
        /// </summary>
        public void UpdateSelectedObjs()
        {
            AnnounceSelection();
        }

        /// <summary>
        /// Shows the marker point in the front map's cosmetic layer, or removes it (null).
        /// </summary>
        public void ShowMarkerOnMap(MiPoint point)
        {
            MiMapBasicUtility.ExecuteMapBasicCommand("Delete From Cosmetic" + MiMapBasicUtility.GetFrontWindowId);
            if (point != null)
            {
                MiMapBasicUtility.ExecuteMapBasicCommand(string.Format(CultureInfo.InvariantCulture, "Create Point ({0}, {1})", point.X, point.Y));
            }
        }

        /// <summary>
        /// Sets the symbol the marker is drawn with.
        /// </summary>
        public void ChangeSymbolStyle(int symbolCode, int size, byte r, byte g, byte b)
        {
            MiMapBasicUtility.ExecuteMapBasicCommand(string.Format("Set Style Symbol MakeSymbol({0}, {1}, {2})", symbolCode, (r << 16) + (g << 8) + b, size));
        }

        // Objects that left the selection are announced with type 0, then each selected object: Add when new,
        // Chg when announced before; ObjectSelection when the line-of-sight window is the only profile window.
        private void AnnounceSelection()
        {
            if (!_objSelChangeEnabled)
            {
                return;
            }

            string table = MiMapBasicUtility.EvalMapBasicCommand("SelectionInfo(1)");
            int count = int.Parse(MiMapBasicUtility.EvalMapBasicCommand("SelectionInfo(3)"));
            var ids = Enumerable.Range(1, count).Select(n => int.Parse(MiMapBasicUtility.EvalMapBasicCommand(string.Format("RowID({0})", n)))).ToList();
            foreach (int id in _announced.Keys.Where(x => table != _selectionTable || !ids.Contains(x)).ToList())
            {
                MiObjSelChangeEventArgs left = _announced[id];
                _announced.Remove(id);
                ObjectIdDict.Remove(id);
                MiObjSelChange?.Invoke(this, new MiObjSelChangeEventArgs
                {
                    SelectedObjInfo = left.SelectedObjInfo,
                    Points = left.Points,
                    VisibleRasterLayers = left.VisibleRasterLayers,
                    SelectedObjIndex = left.SelectedObjIndex,
                    ObjectType = left.ObjectType
                });
            }

            _selectionTable = table;
            List<string> layers = new MiMapBasicUtility().GetCurrentVisibleGridLayers(true, false) ?? new List<string>();
            bool lineOfSight = AddInWindows.Any(x => x.AddInWindowType == RasterAddInWindowType.LineOfSight) &&
                               AddInWindows.All(x => x.AddInWindowType != RasterAddInWindowType.CrossSection);
            for (int n = 1; n <= count; n++)
            {
                bool known = ObjectIdDict.TryGetValue(ids[n - 1], out int index);
                if (!known)
                {
                    index = ObjectIdDict.Count == 0 ? 0 : ObjectIdDict.Values.Max() + 1;
                    ObjectIdDict[ids[n - 1]] = index;
                }

                List<Point> points = MiMapBasicUtility.GetObjectPoints(n);
                var args = new MiObjSelChangeEventArgs
                {
                    SelectionType = lineOfSight ? TableActionType.ObjectSelection : known ? TableActionType.Chg : TableActionType.Add,
                    SelectedObjInfo = table + " " + ids[n - 1],
                    Points = points,
                    VisibleRasterLayers = layers,
                    SelectedObjIndex = index,
                    ObjectType = (MapBasicEnums.OBJ_INFO_TYPE)int.Parse(MiMapBasicUtility.EvalMapBasicCommand(string.Format("ObjectInfo({0}, 1)", n))),
                    IsObjSelectionInvalid = points.Count < 2
                };
                _announced[ids[n - 1]] = args;
                MiObjSelChange?.Invoke(this, args);
            }
        }

        private static class UserControls
        {
            // Apart from the add-in class, so that the class also loads where WPF is missing.
            public static readonly IDictionary<RasterAddInWindowType, UserControl> List = new Dictionary<RasterAddInWindowType, UserControl>();
        }
    }
}
