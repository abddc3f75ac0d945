/*
 * Checks the rendering side of the add-in. The tests cover which table and file count as active on
 * the front map, how `ColorViewModel` reads a raster's fields and bands and changes its style, how
 * render settings are saved next to the raster, what the menu view models pass to their commands,
 * and whether the embedded ribbon XML matches the command classes, strings and images.
 * `TestHost.WriteGrid` makes one-band ASCII grids in the temp folder, so the colour tests need no
 * host. The ribbon test uses reflection to match each command class to one `TabItem` and check the
 * kind of control it is placed on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.IO;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Addin.Commands;
using TeltaTro.RasterEngine.UI.Common.Commands;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.ViewModels.Rendering;
using TeltaTro.Types;
using TeltaTro.Types.InMemory;
using Xunit;

namespace TeltaTro.RasterEngine.UI.Addin.Tests
{
    public class RenderingTests
    {
        [Fact]
        public void ActiveTable_IsTheSelectedRasterOrVectorLayerOfTheFrontMap()
        {
            // A host of its own: OnAddInLoaded subscribes to the host each time it is called, and the shared host's
            // subscribers are counted elsewhere.
            var host = new InMemoryTeltaTroPro();
            MiApplication.MiApp = host;
            // This host of its own must be subscribed before any tables open, so that `MiUtility`
            // follows every table and window change.
            MiUtility.Instance.OnAddInLoaded(EventArgs.Empty);
            host.OpenTable("Roads", "roads.tab", TableKind.Vector);
            host.OpenTable("Rivers", "rivers.tab", TableKind.Vector);
            host.OpenTable("Dem", "dem.tab", TableKind.Raster, "dem.asc", true);
            host.OpenTable("Photo", "photo.tab", TableKind.Raster, "photo.tif");
            HostWindow map = host.OpenMapWindow("Map", "Roads", "Rivers", "Dem", "Photo");
            // With no layers selected, the active raster is Dem, the raster opened with the last
            // flag set, and the active vector file is the first vector layer, roads.
            Assert.Equal("dem.asc", AddInRibbon.GetActiveTable().ImageFileName);
            Assert.Equal("roads.tab", AddInRibbon.GetActiveVectorFileName());

            // Selecting layers 2 and 4 of the map, Rivers and Photo, makes those two the active
            // vector and raster instead.
            host.SelectLayers(new KeyValuePair<int, int>(map.WindowId, 2), new KeyValuePair<int, int>(map.WindowId, 4));

            Assert.Equal("photo.tif", AddInRibbon.GetActiveFileName());
            Assert.False(AddInRibbon.GetActiveTable().IsRasterHandlerUsed);
            Assert.Equal("rivers.tab", AddInRibbon.GetActiveVectorFileName());
        }

        [Fact]
        public void ColorViewModel_ReadsTheRastersFieldsAndBands_AndItsCommandsChangeTheSelection()
        {
            string grid = TestHost.WriteGrid(1, "1 2", "3 4");
            var viewModel = new ColorViewModel(null);
            var raised = new List<string>();
            viewModel.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            // A grid with one band and decimal values is expected to give a single continuous
            // field, to select its only band, and to default to pseudocolour.
            viewModel.SetActiveRenderSettings(grid, true);

            RasterField field = Assert.Single(viewModel.FieldItemSource);
            Assert.Equal(RasterFieldType.Continuous, field.Type);
            Assert.Same(field, viewModel.SelectedFieldInfo);
            Assert.Equal(new[] { "Band 1" }, viewModel.BandItemSource.Select(b => b.Name));
            Assert.Same(viewModel.BandItemSource[0], viewModel.SelectedPseudoBandInfo);
            Assert.Equal(RenderStyleType.Pseudocolor, viewModel.SelectedRenderStyleType);
            // `Subset` checks only that each listed property raised a change. Other names in
            // `raised` do not fail the test.
            Assert.Subset(new HashSet<string>(raised), new HashSet<string> { "IsRasterHandlerUsed", "ActiveColorTable", "FieldItemSource",
                "SelectedFieldInfo", "BandItemSource", "SelectedPseudoBandInfo", "SelectedRenderStyleType", "SelectedUnderviewMethod" });

            raised.Clear();
            // The command takes the style as an int. Changing the style must raise a change for
            // `SelectedRenderStyleType` and for no other property.
            viewModel.DisplayModeCommand.Execute((int)RenderStyleType.Classified);
            Assert.Equal(RenderStyleType.Classified, viewModel.SelectedRenderStyleType);
            Assert.Equal(new[] { "SelectedRenderStyleType" }, raised);

            raised.Clear();
            // Choosing field 0 again sets the style back to pseudocolour, as the assertion that
            // follows shows.
            viewModel.FieldMappingCommand.Execute(0);
            Assert.Equal(RenderStyleType.Pseudocolor, viewModel.SelectedRenderStyleType);
            Assert.Contains("SelectedFieldInfo", raised);

            raised.Clear();
            viewModel.ResetColourSettings();
            // Reset clears the lists back to null, not to empty collections, and still raises a
            // change for the selected field.
            Assert.Null(viewModel.FieldItemSource);
            Assert.Null(viewModel.SelectedFieldInfo);
            Assert.Contains("SelectedFieldInfo", raised);
        }

        [Fact]
        public void RenderSettings_AreSavedBesideTheRasterAndReadBack()
        {
            string grid = TestHost.WriteGrid(1, "1 2", "3 4");
            var viewModel = new ColorViewModel(null);
            viewModel.SetActiveRenderSettings(grid, true);
            viewModel.DisplayModeCommand.Execute((int)RenderStyleType.Multiband);
            viewModel.SaveRenderSettings(ColorChangeType.DisplayMode);
            // Only the display mode is saved explicitly. The interpolation command runs after the
            // save, yet the second view model still reads High, so this command saves its own
            // setting.
            viewModel.UnderviewInterpolationCommand.Execute((int)AddInRibbon.MapSmoothnessOptions.High);

            var reread = new ColorViewModel(null);
            reread.SetActiveRenderSettings(grid, true);

            // The settings file is the grid's path with `SettingsExtension` appended, and the
            // static `GetRenderStyle` reads the same file.
            Assert.True(File.Exists(grid + ColorVMBase.SettingsExtension));
            Assert.Equal(RenderStyleType.Multiband, reread.SelectedRenderStyleType);
            Assert.Equal(RenderStyleType.Multiband, ColorVMBase.GetRenderStyle(grid));
            Assert.Equal((int)AddInRibbon.MapSmoothnessOptions.High, reread.SetDefaultUnderviewInterpolationMethod());
        }

        [Fact]
        public void ColorSettings_ApplyOnlyToARasterReadThroughTheRasterHandler()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            // The setting can be applied only when a file is active and its table is read through
            // the raster handler. A missing table counts as false.
            Func<bool> canApply = () => ColorViewModel.CanApplyColorSetting(AddInRibbon.GetActiveFileName(), ColorChangeOptions.ColorTableChange,
                AddInRibbon.GetActiveTable()?.IsRasterHandlerUsed ?? false);
            Assert.False(canApply());

            host.OpenTable("Photo", "photo.tab", TableKind.Raster, "photo.tif");
            HostWindow map = host.OpenMapWindow("Map", "Photo");
            // A raster that is not read through the raster handler, as here, must still give
            // false.
            Assert.False(canApply());

            host.OpenTable("Dem", "dem.tab", TableKind.Raster, "dem.asc", true);
            // Closing Photo before adding Dem leaves Dem as the only raster in the map, so the
            // final check is about Dem alone.
            host.CloseTable("Photo");
            host.AddLayer(map.WindowId, "Dem");
            Assert.True(canApply());
        }

        [Fact]
        public void MenuViewModels_HandTheirCommandsTheRightParameter()
        {
            var parameters = new List<object>();
            // Every command records the parameter it was given, so `parameters` lists them in the
            // order the four commands ran.
            var command = new RelayCommand(parameters.Add);
            var displaySettings = new DisplaySettingsViewModel(command);
            displaySettings.LoadTemplateCommand.Execute(null);
            new CreateRasterMenuViewModel(command).CreateRasterCommand.Execute(null);
            // The second argument turns on the multi-file view, which must also change the grid
            // creation method to `MultiFile`.
            new CreateRasterMenuViewModel(command, true).CreateRasterCommand.Execute(null);
            // The hill shade command passes along the file name returned by
            // `ActiveFileNameExtractor`.
            new HillShadeMenuVm(command) { ActiveFileNameExtractor = () => "dem.asc" }.HillShadeCommand.Execute(null);

            Assert.Same(displaySettings, parameters[0]);
            var single = (CreateRasterMenuInfo)parameters[1];
            var multi = (CreateRasterMenuInfo)parameters[2];
            Assert.False(single.IsMultiFileView);
            Assert.Equal(GridCreationMethodTypes.SingleFile, single.GridCreationMethod);
            Assert.True(multi.IsMultiFileView);
            Assert.Equal(GridCreationMethodTypes.MultiFile, multi.GridCreationMethod);
            Assert.Equal("dem.asc", parameters[3]);
        }

        [Fact]
        public void RibbonXml_NamesEveryCommandClassOnAControlItsConstraintAllows_WithExistingStringsAndImages()
        {
            // Maps each `ControlType` value in the ribbon XML to the interface of that kind of
            // control. An unknown value would make the lookup below throw.
            var controlTypes = new Dictionary<string, Type>
            {
                { "Button", typeof(IRibbonButtonControl) }, { "GalleryItem", typeof(IRibbonGalleryItem) },
                { "ToolButton", typeof(IRibbonToolButtonControl) }, { "Split", typeof(IRibbonSplitControl) }
            };
            // These commands are created in code and not named in the XML, so they are left out of
            // the check for a matching `TabItem`.
            string[] createdInCode = { "ProxyCommandForCustomControl", "AdvColorOptionsCommand", "LoadDisplayTemplateCommand", "HillShadeCommand",
                "GriddingCommand", "LineOfSightCommand", "CrossSectionCommand", "ProfilingBaseCommand" };
            XElement[] items;
            using (Stream stream = typeof(HelpTopicProvider).Assembly.GetManifestResourceStream("TeltaTro.RasterEngine.UI.Resources.RasterRibbonMenu.xml"))
            {
                items = XDocument.Load(stream).Descendants("TabItem").ToArray();
            }

            Type[] types;
            try
            {
                types = typeof(AddInRibbon).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // If some types fail to load, only the ones that did load are checked, and the
                // check goes on.
                types = e.Types.Where(t => t != null).ToArray();
            }

            // Generic command names carry an arity suffix such as "`1", so the name is cut at the
            // backtick before testing for "Command" and comparing with the XML.
            foreach (Type type in types.Where(t => t.Namespace == typeof(AddInCommandBase<>).Namespace && !t.IsAbstract && !t.IsNested
                && t.Name.Split('`')[0].EndsWith("Command") && !createdInCode.Contains(t.Name.Split('`')[0])))
            {
                // `SingleOrDefault` throws if two `TabItem`s name the same command, so each
                // command must be named exactly once.
                XElement item = items.SingleOrDefault(x => (string)x.Attribute("Command") == type.Name.Split('`')[0]);
                Assert.True(item != null, type.Name);
                Type control = controlTypes[(string)item.Attribute("ControlType")];
                // A generic command is checked against the constraints of its first type
                // parameter. A command that is not generic must at least fit `ICommandControl`.
                Type[] constraints = type.IsGenericType ? type.GetGenericArguments()[0].GetGenericParameterConstraints() : new[] { typeof(ICommandControl) };
                Assert.True(constraints.All(c => c.IsAssignableFrom(control)), type.Name);
            }

            // Every caption, key tip and tooltip attribute must be a key that exists in the
            // `Strings` resources.
            foreach (XAttribute key in items.Attributes().Where(a => new[] { "Caption", "KeyTip", "ToolTipText", "ToolTipDesc" }.Contains(a.Name.LocalName)))
            {
                Assert.True(Strings.ResourceManager.GetString(key.Value) != null, key.Value);
            }

            // Image attributes with empty values are skipped. Each of the others must resolve
            // through `GetImagePathUri` to a file that exists.
            foreach (XAttribute image in items.Attributes().Where(a => a.Name.LocalName.EndsWith("Icon") || a.Name.LocalName == "CollapsedImagePath").Where(a => a.Value != ""))
            {
                Assert.True(File.Exists(Helper.GetImagePathUri(image.Value).LocalPath), image.Value);
            }
        }
    }
}
