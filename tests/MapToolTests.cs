/*
 * Checks the map tools of the add-in against an in-memory host that `TestHost.Fresh` resets for
 * each test. The tests cover the split buttons, which select a tool, the cross-section and
 * line-of-sight view models, which sample grids along a line, and the selection events sent to an
 * add-in. A one-row grid with cells one unit wide makes the sample values easy to trace along the
 * shared `Line`, which runs from x 0.5 to x 3.5. `TestAddIn` only supplies empty overrides so that
 * `MiProAddInBase` can be created.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin.Commands;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;
using TeltaTro.Types.InMemory;
using Xunit;

namespace TeltaTro.RasterEngine.UI.Addin.Tests
{
    public class MapToolTests
    {
        /// <summary>
        /// Runs along the middle of the single grid row from the centre of the first cell to the
        /// centre of the fourth, which is 3 units long.
        /// </summary>
        private static readonly List<Point> Line = new List<Point> { new Point(0.5, 0.5), new Point(3.5, 0.5) };

        [Fact]
        public void SplitButtons_ArmTheirToolButton()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            var profile = (SplitControl)host.CreateControl(ControlType.Split, "Profile", "Profile");
            var crossSection = (IRibbonToolButtonControl)profile.Controls.Add("InteractiveCrossSection", "Cross section", ControlType.ToolButton);
            var cellValue = (SplitControl)host.CreateControl(ControlType.Split, "CellValue", "Cell value");
            var fullMode = (IRibbonToolButtonControl)cellValue.Controls.Add("CellValueFullModeControl", "Full", ControlType.ToolButton);

            // Running the split command selects the tool button the test added to the split as the
            // host's current custom tool.
            new InteractiveProfileSplitButtonCommand<IRibbonSplitControl>(null, host, profile).Execute(null);
            Assert.Equal(crossSection.ToolButtonId, host.CurrentCustomToolId);

            new CellValueSplitButtonCommand<IRibbonSplitControl>(null, host, cellValue).Execute(null);
            Assert.Equal(fullMode.ToolButtonId, host.CurrentCustomToolId);
        }

        [Fact]
        public void CrossSection_KeepsOneSeriesOfTheRasterValuesPerLayerAndLine()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            host.OpenTable("Dem", "dem.tab", TableKind.Grid, TestHost.WriteGrid(1, "1 2 3 4"), true);
            var vm = new CrossSectionViewModel(null, null, null, false);

            // The second call with the same line and layer must not add a second series, as the
            // `Single` below shows.
            vm.AddCrossSectionSeries(Line, "Dem", 0, false);
            vm.AddCrossSectionSeries(Line, "Dem", 0, false);
            // The seven samples give the first cell's value once and each later cell's value twice
            // (1, 2, 2, 3, 3, 4, 4). The last sample is at distance 3, the length of the line.
            Assert.Equal(new double?[] { 1, 2, 2, 3, 3, 4, 4 }, vm.Series.Single().Samples.Select(x => x.Value));
            Assert.Equal(3, vm.Series.Single().Samples.Last().Distance);

            var moved = new List<Point> { new Point(0.5, 0.5), new Point(1.5, 0.5) };
            // Updating with a line that ends at x 1.5 resamples the existing series in place,
            // which leaves the samples 1, 2, 2.
            vm.UpdateCrossSectionSeries(moved, "Dem", 0);
            Assert.Equal(new double?[] { 1, 2, 2 }, vm.Series.Single().Samples.Select(x => x.Value));

            // The series is removed by giving its current points, the moved ones, not the points
            // it was first added with.
            vm.RemoveCrossSectionSeries(moved);
            Assert.Empty(vm.Series);
        }

        [Fact]
        public void LineOfSight_IsBlockedByARidgeAndClearWithoutIt()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            host.OpenTable("Ridge", "ridge.tab", TableKind.Grid, TestHost.WriteGrid(1, "0 0 0 9 0 0 0"), true);
            host.OpenTable("Flat", "flat.tab", TableKind.Grid, TestHost.WriteGrid(1, "0 0 0 1 0 0 0"), true);
            var vm = new LineOfSightViewModel(null, null, null, true);
            // Both ends are raised 2 above the ground value of 0. The sight line therefore runs at
            // height 2, which the ridge cell of 9 blocks and the flat cell of 1 does not.
            vm.Options.SourceOffSet = 2;
            vm.Options.DestinationOffSet = 2;
            var sight = new List<Point> { new Point(0.5, 0.5), new Point(6.5, 0.5) };

            vm.AddCrossSectionSeries(sight, "Ridge", 0, false);
            vm.AddCrossSectionSeries(sight, "Flat", 0, false);

            // The series keep the order in which they were added: index 0 is Ridge and index 1 is
            // Flat.
            Assert.False(vm.Series[0].IsDestinationVisible);
            Assert.True(vm.Series[1].IsDestinationVisible);
        }

        [Fact]
        public void Selection_IsAnnouncedWithItsPointsWhileEnabled()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            host.OpenTable("Dem", "dem.tab", TableKind.Grid, TestHost.WriteGrid(1, "1 2 3 4"), true);
            host.OpenTable("Lines", "lines.tab", TableKind.Vector).Objects.Add(new HostObject(7, HostObjectType.Line, Line));
            host.OpenMapWindow("Map", "Lines", "Dem");
            var addIn = new TestAddIn();
            host.LoadAddIn(addIn);
            var events = new List<MiObjSelChangeEventArgs>();
            addIn.MiObjSelChange += (sender, e) => events.Add(e);
            try
            {
                // This selection comes before `EnableObjSelChangeHandler`, so the handler must
                // raise nothing yet.
                host.SelectObjects("Lines", 7);
                Assert.Empty(events);

                addIn.EnableObjSelChangeHandler(true);
                host.SelectObjects("Lines", 7);
                // Calling the `UpdateSelectedObjs` subroutine through the host is expected to
                // raise the second event, which has the kind `Chg`.
                addIn.ThisApplication.CallMapBasicSubroutine("UpdateSelectedObjs");
                // Selecting nothing from the table raises the third event, whose kind is the
                // enum's default value.
                host.SelectObjects("Lines");
            }
            finally
            {
                // Unloading inside `finally` keeps a failed assertion from leaving the add-in
                // loaded on the shared host.
                host.UnloadAddIn(addIn);
            }

            // The expected order is the event for the selection, then the one for the subroutine,
            // then the one for clearing the selection.
            Assert.Equal(new[] { TableActionType.Add, TableActionType.Chg, default(TableActionType) }, events.Select(x => x.SelectionType).ToArray());
            Assert.All(events, x => Assert.Equal(Line, x.Points));
            Assert.All(events, x => Assert.Equal(0, x.SelectedObjIndex));
            Assert.Equal(MapBasicEnums.OBJ_INFO_TYPE.OBJ_LINE, events[0].ObjectType);
            Assert.Equal(new[] { "Dem" }, events[0].VisibleRasterLayers);
            // Checked after `UnloadAddIn`, so the add-in's id dictionary is expected to be empty
            // at that point.
            Assert.Empty(addIn.ObjectIdDict);
        }

        [Fact]
        public void DrawnLineAndMarker_GoThroughTheHostsMapBasic()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            host.DrawnLine.Clear();
            host.DrawnLine.AddRange(Line);
            var addIn = new TestAddIn();

            // The points drawn in the host come back through a static utility method, without an
            // add-in instance.
            Assert.Equal(Line, MiMapBasicUtility.InteractiveCrossSectionPolyLinePoints());
            addIn.ChangeSymbolStyle(34, 12, 255, 0, 1);
            addIn.ShowMarkerOnMap(new MiPoint(1.5, 0.5));
            // The last three arguments, 255, 0 and 1, are expected to arrive as one colour
            // 0xFF0001, which is 255·65536 + 0·256 + 1. 34 and 12 are expected as the first and
            // last parts of the symbol.
            Assert.Equal((34, 0xFF0001, 12), host.Symbol);
            Assert.Equal(new Point(1.5, 0.5), host.Marker);
            // Passing null takes the marker off the map.
            addIn.ShowMarkerOnMap(null);
            Assert.Null(host.Marker);
        }

        private class TestAddIn : MiProAddInBase
        {
            public override void AddIn_StartUp()
            {
            }

            public override void RasterAddIn_About()
            {
            }

            public override void RasterAddIn_Help()
            {
            }

            public override void AddIn_ShutDown()
            {
            }
        }
    }
}
