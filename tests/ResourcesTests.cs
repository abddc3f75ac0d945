/*
 * Checks the add-in's resources. The tests cover how help ids become pages for the help viewer,
 * where image paths point, and whether strings and the ribbon XML are embedded under the names the
 * code uses. The help test reads `HelpViewerInvoker.LastRequest` after each call, so each
 * assertion applies to the most recent request only.
 */
using System;
using System.IO;
using TeltaTro.RasterEngine.UI.Addin;
using TeltaTro.RasterEngine.UI.Resources;
using Teltatro.MiPro.Help;
using Xunit;

namespace TeltaTro.RasterEngine.UI.Addin.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void InvokeHelp_AsksTheViewerForThePageOfTheHelpId()
        {
            // The expected request gives a `qthelp` page, the `miraster.qhc` collection file
            // beside the test assembly, and a working directory under the host application's
            // folder.
            Helper.InvokeHelp(20050);
            Assert.Equal("qthelp://miraster/doc/help/about/about.html", HelpViewerInvoker.LastRequest.Url);
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "miraster.qhc"), HelpViewerInvoker.LastRequest.CollectionFile);
            Assert.StartsWith(Helper.GetHostApplicationDirectory(), HelpViewerInvoker.LastRequest.Directory);

            Helper.InvokeHelp((int)HelpTopic.Adv_Raster_Preferences_Dlg);
            Assert.Equal("qthelp://miraster/doc/help/preferences/raster_preferences.html", HelpViewerInvoker.LastRequest.Url);

            // Id 1 is also expected to resolve to a page, the introduction.
            Helper.InvokeHelp(1);
            Assert.Equal("qthelp://miraster/doc/help/introduction/introduction.html", HelpViewerInvoker.LastRequest.Url);
        }

        [Fact]
        public void GetImagePathUri_PointsIntoTheImagesFolderBesideTheAssembly()
        {
            foreach (string image in new[] { "TeltatroRaster_16x16.png", "TeltatroRaster_48x48.png" })
            {
                // Each name must resolve to a `file` URI in the `Images` folder under the base
                // directory, and that file has to exist.
                Uri uri = Helper.GetImagePathUri(image);
                Assert.True(uri.IsFile);
                Assert.StartsWith(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images"), uri.LocalPath);
                Assert.True(File.Exists(uri.LocalPath), uri.LocalPath);
            }
        }

        [Fact]
        public void StringsAndRibbonXml_AreEmbeddedUnderTheNamesTheCodeUses()
        {
            // These widths are stored as strings, so each has to parse as a positive int.
            Assert.True(int.Parse(Strings.Default_CalculatorDockPanel_Width) > 0);
            Assert.True(int.Parse(Strings.Default_HillShadeDockPanel_Width) > 0);
            // The caption text must contain the `{0}` and `{1}` placeholders, or the version
            // values would not show up in the result.
            string caption = string.Format(Strings.ResourceManager.GetString("RasterAddIn_About_CaptionWithVersionInfo"), "4.5", "651");
            Assert.Contains("4.5", caption);
            Assert.Contains("651", caption);
            Assert.NotNull(typeof(HelpTopicProvider).Assembly.GetManifestResourceStream("TeltaTro.RasterEngine.UI.Resources.RasterRibbonMenu.xml"));
        }
    }
}
