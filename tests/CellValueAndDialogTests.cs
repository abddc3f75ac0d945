/*
 * Tests the add-in's raster commands and view models against a fresh in-memory host. Each test
 * sets the static ViewModelBase.RasterItems list through SetRasterItem, so what a command may do
 * depends on the raster item set last. The tests check when commands are available, the menu
 * command and help page they trigger, the cell values read at a map point, and the file changes
 * that copy, rename and delete make as host background tasks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Teltatro.MiPro.Help;
using TeltaTro.RasterEngine.UI.Addin.Commands;
using TeltaTro.RasterEngine.UI.Models;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;
using TeltaTro.Types.InMemory;
using Xunit;

namespace TeltaTro.RasterEngine.UI.Addin.Tests
{
    public class CellValueAndDialogTests
    {
        [Fact]
        public void CommandsCanExecute_OnlyWithASupportedRasterItemOfTheirKind()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            string grid = TestHost.WriteGrid(1, "1 2");
            // Each command is paired with the one raster kind it should accept. The two cell value
            // mode commands share MIRasterTable, so the loop visits five distinct kinds.
            var commands = new (ICommand Command, RasterItemType Kind)[]
            {
                (new CopyCommand<IRibbonButtonControl>(null, host, Button(host)), RasterItemType.Standard),
                (new RenameCommand<IRibbonButtonControl>(null, host, Button(host)), RasterItemType.SingleImageItem),
                (new DeleteCommand<IRibbonButtonControl>(null, host, Button(host)), RasterItemType.Grid),
                (new CellValueSplitButtonCommand<IRibbonSplitControl>(null, host, (IRibbonSplitControl)host.CreateControl(ControlType.Split, "Cv", "")), RasterItemType.Raster),
                (new CellValueStatusbarModeCommand<IRibbonToolButtonControl>(null, host, Tool(host)), RasterItemType.MIRasterTable),
                (new CellValueFullModeCommand<IRibbonToolButtonControl>(null, host, Tool(host)), RasterItemType.MIRasterTable)
            };

            foreach (RasterItemType kind in commands.Select(x => x.Kind).Distinct())
            {
                SetRasterItem(grid, kind);
                // Only the commands paired with the current kind may answer true.
                Assert.All(commands, x => Assert.Equal(x.Kind == kind, x.Command.CanExecute(null)));
                // A path with no file behind it disables every command, including the one whose
                // kind matches.
                SetRasterItem(grid + ".missing", kind);
                Assert.All(commands, x => Assert.False(x.Command.CanExecute(null)));
            }
        }

        [Fact]
        public void RasterControlPoint_RunsItsMenuCommandForTheActiveSingleImage()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            string image = TestHost.WriteGrid(1, "1 2");
            host.OpenTable("Photo", "photo.tab", TableKind.Raster, image, true);
            SetRasterItem(image, RasterItemType.SingleImageItem);
            var command = new RasterControlPointCommand<IRibbonButtonControl>(null, host, Button(host));

            // The single image is open as a table but not yet shown in a map window, so the
            // command stays unavailable until the map opens.
            Assert.False(command.CanExecute(null));
            host.OpenMapWindow("Map", "Photo");
            Assert.True(command.CanExecute(null));
            SetRasterItem(image, RasterItemType.Grid);
            Assert.False(command.CanExecute(null));

            // Execute is called while CanExecute answers false, and the test still expects the
            // menu command to be recorded.
            command.Execute(null);
            Assert.Equal(413, host.ExecutedMenuCommands.Last());
        }

        [Fact]
        public void Help_AsksTheViewerForTheIntroductionPage()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();

            new HelpCommand<IRibbonButtonControl>(null, host, Button(host)).Execute(null);

            Assert.Equal("qthelp://miraster/doc/help/introduction/introduction.html", HelpViewerInvoker.LastRequest.Url);
            Assert.EndsWith("miraster.qhc", HelpViewerInvoker.LastRequest.CollectionFile);
        }

        [Fact]
        public void CellValues_AreTheGridValuesAtThePointAndNoneOutside()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            string grid = TestHost.WriteGrid(10, "1 2", "3 4");
            host.OpenTable("Dem", "dem.tab", TableKind.Grid, grid, true);
            // Reuses the status bar label if an earlier run created it, so the view model's output
            // can be read from its caption.
            var label = host.StatusBar.Controls["CellValueStatus"] ?? host.StatusBar.Controls.Add("CellValueStatus", "", ControlType.Label);
            var vm = new CellValueViewModel(grid, new[] { grid }) { MapCoordinateX = 15, MapCoordinateY = 5 };

            // The test expects the point (15, 5) to read 4 and the status label to show the file
            // name followed by that value.
            vm.GetCellValueInfoRandom(false);
            Assert.Equal(4, vm.CellValues.Single().Value);
            Assert.Equal(Path.GetFileName(grid) + ": 4", label.Caption);

            vm.MapCoordinateX = 25;
            // With x set to 25 the point lies outside the grid, so the value is null and the label
            // is cleared.
            vm.GetCellValueInfoRandom(false);
            Assert.Null(vm.CellValues.Single().Value);
            Assert.Equal(string.Empty, label.Caption);
        }

        [Fact]
        public void CopyRenameDelete_ChangeTheFilesAsHostTasks()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string dem = Path.Combine(folder, "dem.asc");
            File.Copy(TestHost.WriteGrid(1, "1 2"), dem);
            File.WriteAllText(Path.Combine(folder, "dem.tab"), "tab");
            // A second raster whose name starts with "dem." checks that renaming dem leaves files
            // with a longer name alone.
            File.WriteAllText(Path.Combine(folder, "dem.old.asc"), "another raster");
            SetRasterItem(dem, RasterItemType.Standard);
            // All three view models share this delegate, so their tasks add up in host.Tasks,
            // which is checked at the end.
            Func<RasterOperationTracker, int> addTask = x => host.BackgroundTasks.AddTask(x, true);

            var copy = new CopyRasterViewModel { AddTaskToTaskManager = addTask, TargetFileName = "copy", DoDisplay = true };
            new CopyCommand<IRibbonButtonControl>(null, host, Button(host)).AttachCommandForShowOutput(copy);
            copy.ExecuteCommand.Execute(copy.FileDetails.Single());
            Assert.Single(host.Tables, x => x.ImageFile == Path.Combine(folder, "copy.asc"));

            var rename = new RenameRasterViewModel { AddTaskToTaskManager = addTask };
            rename.FileDetails.Single().TargetName = "renamed.asc";
            rename.ExecuteCommand.Execute(rename.FileDetails);

            // The raster item is switched before the delete view model is created, so its single
            // file detail is the copy.
            SetRasterItem(Path.Combine(folder, "copy.asc"), RasterItemType.Grid);
            var delete = new DeleteRasterViewModel { AddTaskToTaskManager = addTask };
            delete.ActiveRasterItem = delete.FileDetails.Single();
            delete.ExecuteCommand.Execute(null);

            // The copy is gone, dem.asc and dem.tab now carry the new name, and the unrelated
            // raster remains.
            Assert.Equal(new[] { "dem.old.asc", "renamed.asc", "renamed.tab" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(x => x));
            Assert.Equal(3, host.Tasks.Count);
        }

        private static IRibbonButtonControl Button(InMemoryTeltaTroPro host)
        {
            return (IRibbonButtonControl)host.CreateControl(ControlType.Button, "Button", "Button");
        }

        private static IRibbonToolButtonControl Tool(InMemoryTeltaTroPro host)
        {
            return (IRibbonToolButtonControl)host.CreateControl(ControlType.ToolButton, "Tool", "Tool");
        }

        private static void SetRasterItem(string file, RasterItemType kind)
        {
            // The list is static and shared by all tests, so it is cleared before the one item is
            // added.
            ViewModelBase.RasterItems.Clear();
            ViewModelBase.RasterItems.Add(new RasterItem(file, Path.GetFileNameWithoutExtension(file), string.Empty) { RasterImageType = kind });
        }
    }
}
