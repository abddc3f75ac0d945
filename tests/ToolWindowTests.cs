using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using TeltaTro.RasterEngine.UI.Addin.Commands;
using TeltaTro.RasterEngine.UI.Models;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;
using TeltaTro.Types.InMemory;
using Xunit;

namespace TeltaTro.RasterEngine.UI.Addin.Tests
{
    public class ToolWindowTests
    {
        [Fact]
        public void RasterInformation_ListsEachRastersMetadataReadByTheEngine()
        {
            // Three columns, two rows, cell size 2: extent 0..6 by 0..4; -9999 is no-data, so the
            // statistics are 1 to 6.
            string grid = TestHost.WriteGrid(2, "1 2 -9999", "4 5 6");
            // Never written, so the engine cannot read it.
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".asc");

            // As InfoCommand asks: unreadable files left out, statistics read.
            RasterMetadata raster = new RasterInformationVM(new[] { grid, missing }, false, true).Rasters.Single();
            Assert.Equal(grid, raster.FileName);
            Assert.Null(raster.Error);
            Assert.Equal(new[] { 3, 2 }, new[] { raster.Raster.Columns, raster.Raster.Rows });
            Assert.Equal(new double[] { 2, 0, 0, 6, 4 }, new[] { raster.Raster.CellSize, raster.Raster.XMin, raster.Raster.YMin, raster.Raster.XMax, raster.Raster.YMax });
            Assert.Equal(-9999, raster.Raster.NoDataValue);
            Assert.Equal(new double?[] { 1, 6 }, new[] { raster.Minimum, raster.Maximum });
            Assert.Equal("Band 1", raster.Raster.Fields.Single().Bands.Single().Name);

            // With these flags the unreadable file stays in the list with an Error, and no
            // statistics are read.
            List<RasterMetadata> all = new RasterInformationVM(new[] { grid, missing }, true, false).Rasters;
            Assert.Null(all[0].Minimum);
            Assert.Equal(missing, all[1].FileName);
            Assert.NotNull(all[1].Error);
        }

        [Fact]
        public void TemporalRender_ShowsTheOpenRastersButNotVectorTablesInTurnUntilStopped()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            // The label can outlive Fresh on the shared host, so it is added only when absent.
            ITeltaTroControl label = host.StatusBar.Controls["TemporalEventTime"] ?? host.StatusBar.Controls.Add("TemporalEventTime", "", ControlType.Label);
            // RasterItems is static; clearing it keeps earlier tests' items out.
            ViewModelBase.RasterItems.Clear();
            string a = TestHost.WriteGrid(1, "1"), b = TestHost.WriteGrid(1, "2");
            // roads.tab is a vector table and must never be shown.
            ViewModelBase.RasterItems.AddRange(new[] { new RasterItem(a, "a", ""), new RasterItem("roads.tab", "roads", ""), new RasterItem(b, "b", "") });
            var viewModel = new TemporalRenderViewModel();
            var shown = new HashSet<string>();
            // Cleared so a caption left by another test is not taken for a frame.
            label.Caption = "";

            // Started on the UI thread (here a queue the test runs), frames are shown there and not on the timer's thread.
            var uiThread = new QueuedSynchronizationContext();
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(uiThread);
            viewModel.StartAnimation(System.TimeSpan.FromMilliseconds(5));
            // Restored right after StartAnimation, so the animation must capture the context when
            // it starts.
            SynchronizationContext.SetSynchronizationContext(previous);
            Thread.Sleep(50);
            // With the queue not yet run, no frame has reached the label.
            Assert.Equal("", label.Caption);
            // Up to about 2 seconds for both rasters to appear.
            for (int i = 0; i < 400 && shown.Count < 2; i++)
            {
                Thread.Sleep(5);
                uiThread.RunPosted();
                if (!string.IsNullOrEmpty(label.Caption))
                {
                    shown.Add(label.Caption);
                }
            }

            viewModel.StopAnimation();
            string last = label.Caption;
            Thread.Sleep(50);
            uiThread.RunPosted();
            Assert.Equal(new[] { a, b }.OrderBy(x => x), shown.OrderBy(x => x));
            // Frames still queued after StopAnimation must not change the caption.
            Assert.Equal(last, label.Caption);
        }

        [Fact]
        public void CalculatorLicence_IsRefusedByTheHost()
        {
            TestHost.Fresh();
            Assert.False(ViewModelBase.IsFeatureLicensed());
        }

        [Fact]
        public void DockingProperties_NameTheWindow_AndAddTheIconOnlyWhenGiven()
        {
            InMemoryTeltaTroPro host = TestHost.Fresh();
            var command = new ImportCommand<IRibbonGalleryItem>(null, host, (IRibbonGalleryItem)host.CreateControl(ControlType.GalleryItem, "Import", "Import"));

            List<KeyValuePair<string, string>> properties = command.AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_IMPORT, 500, RasterAddInConstants.RASTERADDIN_WINDOWICON_IMPORT);
            Assert.Equal(new[] { "Name", "DesiredWidthInDockedMode", "Icon" }, properties.Select(x => x.Key));
            Assert.Equal(RasterAddInConstants.RASTERADDIN_WINDOWNAME_IMPORT, properties[0].Value);
            Assert.Equal("500", properties[1].Value);
            // The icon is passed as the local path of the image's Uri.
            Assert.Equal(Helper.GetImagePathUri(RasterAddInConstants.RASTERADDIN_WINDOWICON_IMPORT).LocalPath, properties[2].Value);

            // The calculator passes no icon and adds its own afterwards: no second Icon.
            Assert.DoesNotContain("Icon", command.AddDockingProperties(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CALCULATOR, 300, "").Select(x => x.Key));
        }

        /// <summary>
        /// Post only queues the callback and RunPosted runs it on the test thread; the queue is
        /// concurrent because the timer thread posts while the test thread drains it.
        /// </summary>
        private class QueuedSynchronizationContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<System.Action> _posted = new ConcurrentQueue<System.Action>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                _posted.Enqueue(() => callback(state));
            }

            public void RunPosted()
            {
                while (_posted.TryDequeue(out System.Action action))
                {
                    action();
                }
            }
        }
    }
}
