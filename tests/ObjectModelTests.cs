/*
 * Checks the add-in's object model against the in-memory host. The tests cover the menu commands,
 * which tool buttons are enabled, the queries that `MiMapBasicUtility` answers from the front map
 * window, the events and lists that `MiUtility` keeps, and how a selection is saved as a table.
 * Most tests start from `TestHost.Fresh`. The table event test makes its own host instead, because
 * each call to `OnAddInLoaded` subscribes to the host again. Layer positions passed to the host
 * start at 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin.Commands;
using TeltaTro.Types;
using TeltaTro.Types.InMemory;
using Xunit;

namespace TeltaTro.RasterEngine.UI.Addin.Tests
{
    public class ObjectModelTests
    {
        [Theory]
        [InlineData(typeof(OpenTableCommand), 102)]
        [InlineData(typeof(OpenWorkSpaceCommand), 132)]
        [InlineData(typeof(InsertWorkSpaceCommand), 108)]
        public void MenuCommands_RunTheirMenuCommandInTheHost(Type commandType, int menuCommand)
        {
            // `Fresh` also makes the shared host the `MiApplication.MiApp` that the command
            // created below talks to.
            InMemoryTeltaTroPro host = TestHost.Fresh();

            ((System.Windows.Input.ICommand)Activator.CreateInstance(commandType)).Execute(null);

            // Only the last menu command the host recorded is checked, since earlier tests may
            // have run others on the same host.
            Assert.Equal(menuCommand, host.ExecutedMenuCommands.Last());
        }

        [Fact]
        public void RasterToolButtons_AreEnabledWhileTheFrontMapShowsAGridLayer()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            var button = host.CreateControl(ControlType.ToolButton, "Tool", "Tool");
            // After the button is registered, the behaviour updates its `Enabled` state as layers
            // are added to or removed from the map.
            RasterToolButtonEnableBehavior.Instance.AddRibbonButton(button);
            host.OpenTable("Roads", "roads.tab", TableKind.Vector);
            host.OpenTable("Dem", "dem.tab", TableKind.Grid, "dem.asc");

            HostWindow map = host.OpenMapWindow("Map", "Roads");
            Assert.False(button.Enabled);

            // Adding the grid layer to the front map must enable the button.
            host.AddLayer(map.WindowId, "Dem");
            Assert.True(button.Enabled);

            // Removing the layer at position 1 disables the button again, which shows that the
            // grid layer just added sits at position 1.
            host.RemoveLayer(map.WindowId, 1);
            Assert.False(button.Enabled);
        }

        [Fact]
        public void MapBasicUtility_AnswersFromTheFrontMapWindow()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            host.OpenTable("Dem", "dem.tab", TableKind.Grid, "dem.asc");
            host.OpenTable("Slope", "slope.tab", TableKind.Grid, "slope.asc");
            host.OpenTable("Photo", "photo.tab", TableKind.Raster, "photo.tif");
            HostWindow map = host.OpenMapWindow("Map", "Dem", "Slope", "Photo");
            // Slope, the layer at position 2, is hidden, so of the grid layers only Dem is left
            // visible.
            host.SetLayerVisible(map.WindowId, 2, false);
            host.AddLayer(map.WindowId, "Dem", true);
            host.ClickMap(12.5, -3.25);
            var utility = new MiMapBasicUtility();

            Assert.Equal(map.WindowId.ToString(), MiMapBasicUtility.GetFrontWindowId);
            // The two flag pairs give different answers: (true, false) returns only the visible
            // grid layer, while (false, true) returns all three layers, including the hidden Slope
            // and the Photo raster.
            Assert.Equal(new[] { "Dem" }, utility.GetCurrentVisibleGridLayers(true, false));
            Assert.Equal(new[] { "Dem", "Slope", "Photo" }, utility.GetCurrentVisibleGridLayers(false, true));
            // Position 1 is thematic and position 2 is not. Position 5 is past the last of the
            // four layers and also gives false.
            Assert.True(MiMapBasicUtility.IsLayerThematic(1));
            Assert.False(MiMapBasicUtility.IsLayerThematic(2));
            Assert.False(MiMapBasicUtility.IsLayerThematic(5));
            // The coordinates come back as strings, so they are parsed with `InstalledUICulture`,
            // the culture used to format them.
            Assert.Equal(new[] { 12.5, -3.25 }, utility.GetClickedCoordinates().Select(x => double.Parse(x, System.Globalization.CultureInfo.InstalledUICulture)));

            HostWindow tool = host.OpenWindow(WindowType.RasterRibbonTool, "Tool");
            host.SetWindowState(tool.WindowId, WindowDockState.Hidden);
            // Making the hidden tool window active docks it but does not make it the front window,
            // so the front window id stays the map's.
            MiMapBasicUtility.SetUserControlActive(tool.WindowId);
            Assert.Equal(WindowDockState.Docked, tool.DockState);
            Assert.Equal(map.WindowId.ToString(), MiMapBasicUtility.GetFrontWindowId);

            host.SetFrontWindow(tool.WindowId);
            // Once a window that is not a map is in front, the grid query returns null rather than
            // an empty array, and no layer is reported as thematic.
            Assert.Null(utility.GetCurrentVisibleGridLayers(true, false));
            Assert.False(MiMapBasicUtility.IsLayerThematic(1));
        }

        [Fact]
        public void MiUtility_FollowsTheHostsWindowsTablesAndSelection()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            host.OpenTable("Roads", "roads.tab", TableKind.Vector);
            host.OpenTable("Dem", "dem.tab", TableKind.Raster, "dem.asc", true);
            HostWindow map = host.OpenMapWindow("Map", "Roads", "Dem");
            int layerSelections = 0, allClosed = 0;
            IWindowInfo front = null;
            // Handlers are added to the shared `MiUtility.Instance` before `OnAddInLoaded`, so
            // they see the events the host raises from then on.
            MiUtility.Instance.LayerSelectionChangedEvent += (s, e) => layerSelections++;
            MiUtility.Instance.ClosedAllTablesEvent += (s, e) => allClosed++;
            MiUtility.Instance.FrontWindowChangedEvent += (s, e) => front = e;
            MiUtility.Instance.OnAddInLoaded(EventArgs.Empty);

            IMiTable dem = MiUtility.Instance.TableList.Single(x => x.TableAlias == "Dem");
            Assert.True(dem.IsRasterImage && dem.IsRasterHandlerUsed && !dem.IsVectorTable);
            Assert.Equal("dem.asc", dem.ImageFileName);
            var window = (MiWindow)MiUtility.Instance.CurrentActiveWindow;
            // The active window's layers are listed in the order they were given when the map was
            // opened.
            Assert.Equal(new[] { "Roads", "Dem" }, window.AssociatedLayers.Select(x => x.LayerName));
            Assert.Equal("dem.asc", window.WindowDocumentName);
            Assert.Equal(new[] { "Roads", "Dem" }, MiUtility.Instance.TablesInWindow(window).Select(x => x.TableAlias));

            // Two windows are selected at once: layer 2 of the map, and window 7 with the layer
            // value -1, which must give an empty layer list. A single selection change raises the
            // event once.
            host.SelectLayers(new KeyValuePair<int, int>(map.WindowId, 2), new KeyValuePair<int, int>(7, -1));
            Assert.Equal(1, layerSelections);
            Assert.Equal(new[] { 2 }, MiUtility.Instance.SelectedLayers.Single(x => x.Item1 == map.WindowId).Item2);
            Assert.Empty(MiUtility.Instance.SelectedLayers.Single(x => x.Item1 == 7).Item2);

            host.SetFrontWindow(map.WindowId);
            Assert.Same(map, front);
            // Closing a table while another is still open does not raise `ClosedAllTablesEvent`.
            // The count goes to 1 only when the last table, Dem, is closed.
            host.CloseTable("Roads");
            Assert.Equal(0, allClosed);
            host.CloseTable("Dem");
            Assert.Equal(1, allClosed);
        }

        [Fact]
        public void MiUtility_RaisesTableAddRemoveEvent_WhenTheHostOpensOrClosesATable()
        {
            // A host of its own, as OnAddInLoaded subscribes to the host each time it is called.
            var host = new InMemoryTeltaTroPro();
            MiApplication.MiApp = host;
            // Subscribes to this new host only, so the shared host gets no extra subscription.
            MiUtility.Instance.OnAddInLoaded(EventArgs.Empty);
            int raised = 0;
            MiUtility.Instance.TableAddRemoveEvent += (s, e) => raised++;

            // Opening a table through a MapBasic command counts as an add, and closing it as a
            // remove. The table's alias is `dem`, taken from the file name.
            MiMapBasicUtility.ExecuteMapBasicCommand("Open Table \"dem.asc\"");
            Assert.Equal(1, raised);
            host.CloseTable("dem");
            Assert.Equal(2, raised);
        }

        [Fact]
        public void SelectionUtility_SavesTheSelectionOfTheWindowAsATable()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            HostTable points = host.OpenTable("Points", "points.tab", TableKind.Vector);
            points.Objects.Add(new HostObject(1, HostObjectType.Line, new[] { new System.Windows.Point(0, 0), new System.Windows.Point(1, 1) }));
            host.OpenTable("Other", "other.tab", TableKind.Vector);
            HostWindow map = host.OpenMapWindow("Map", "Other", "Points");
            var selection = new MiSelectionUtility();
            Assert.False(selection.CheckSelection());

            host.SelectObjects("Points", 1);
            Assert.True(selection.CheckSelection());
            // Layer 1 of this map is Other, which has no selection, so the result is an empty
            // string. With -1, the selection in Points is found.
            Assert.Equal(string.Empty, selection.CreateTempTableFromSelection(map.WindowId, 1, "/tmp/"));
            string table = selection.CreateTempTableFromSelection(map.WindowId, -1, "/tmp/");

            // The new table is named after the selected table with `_Selection.tab` appended and
            // is placed in the folder that was passed in. It holds the one selected object.
            Assert.Equal(System.IO.Path.Combine("/tmp/", "Points_Selection.tab"), table);
            Assert.Single(host.Tables.Single(x => x.TabFile == table).Objects);
        }
    }
}
