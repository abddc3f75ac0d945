/*
 * Entry point of the raster add-in inside the host application. Startup fills the shared raster
 * item list from the host's open tables, builds the ribbon tab, initialises preferences and
 * signals that the add-in has loaded. After that, the item list is rebuilt on every table add or
 * remove. Shutdown cleans up the ribbon before the base shutdown, and the about, help and
 * preferences requests open a window built in code, a help topic, or a modal dialog owned by the
 * host window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Controls.Preferences;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.Addin
{
    public class RasterAddIn : MiProAddInBase
    {
        private AddInRibbon _rasterRibbon;

        public override void AddIn_StartUp()
        {
            MiApplication.LogEvent("Raster Starting", null);
            // This fills the shared list that command CanExecute checks read, such as the cell
            // value command's.
            PopulateRasterItems();
            InitRIbbon();
            PreferenceProvider.Init();
            MiUtility.Instance.OnAddInLoaded(new EventArgs());
            // Each table add or remove rebuilds the whole list rather than patching it.
            MiUtility.Instance.TableAddRemoveEvent += (sender, e) => PopulateRasterItems();
        }

        public override void RasterAddIn_About()
        {
            ShowAboutWindow();
        }

        public override void RasterAddIn_Help()
        {
            Helper.InvokeHelp(20050);
        }
        public static void ShowPreferenceDialog()
        {
            var preferencesDialog = new PreferencesDialog(helpTopic => Helper.InvokeHelp((int)helpTopic));

            // Making the host main window handle the owner of the WPF dialog keeps the dialog
            // modal over the host; the helper object itself is not kept.
            new WindowInteropHelper(preferencesDialog)
            {
                Owner = MiApplication.MiApp.MainHwnd
            };

            preferencesDialog.ShowDialog();
        }

        /// <summary>
        /// Looks up the resource "MB_" plus the number, so 12 gives "MB_12", and a missing resource
        /// yields an empty string.
        /// </summary>
        public static string GetMbResString(int stringDefine)
        {
            var resourceName = string.Concat("MB_" ,stringDefine);
            return Resources.Strings.ResourceManager.GetString(resourceName) ?? string.Empty;
        }

        public void InitRIbbon()
        {
            _rasterRibbon = new AddInRibbon(this);
            _rasterRibbon.AddRasterTab();
        }

        public override void AddIn_ShutDown()
        {
            // _rasterRibbon is assigned only in InitRIbbon, so shutdown expects startup to have
            // run.
            this._rasterRibbon.CleanUp();
            base.AddIn_ShutDown();
        }

        private void PopulateRasterItems()
        {
            // Each host table becomes an item named by its image file when it has one and by its
            // table file otherwise. It is typed Raster for raster images and Grid for everything
            // else.
            var rasterItems = MiUtility.Instance.TableList.Select(n => new Models.RasterItem(!string.IsNullOrEmpty(n.ImageFileName) ? n.ImageFileName : n.TableFileName, n.TableAlias, "") { RasterImageType = n.IsRasterImage ? Models.RasterItemType.Raster : Models.RasterItemType.Grid, IsRasterHandlerUsed = n.IsRasterHandlerUsed }).ToList();

            // Clearing and refilling in place keeps the same shared list object, so anything
            // already holding it sees the new contents.
            ViewModelBase.RasterItems.Clear();
            ViewModelBase.RasterItems.AddRange(rasterItems);
        }

        private void ShowAboutWindow()
        {
            var window = new Window();

            var content = new Grid
            {
                Background = Brushes.WhiteSmoke
            };

            // The text row takes all remaining height, and the button row sizes to the button.
            var contentRow0 = new RowDefinition
            {
                Height = new GridLength(1, GridUnitType.Star)
            };
            var contentRow1 = new RowDefinition
            {
                Height = GridLength.Auto 
            };
            content.RowDefinitions.Add(contentRow0);
            content.RowDefinitions.Add(contentRow1);

            var contentItem0 = new TextBlock
            {
                Text = Resources.Strings.ResourceManager.GetString("RasterAddIn_ToolDescription"),
                Background = Brushes.WhiteSmoke,
                TextWrapping = System.Windows.TextWrapping.Wrap,
                Margin = new Thickness(10, 20, 10, 10),
            };

            var contentItem1 = new Button
            {
                Content = Resources.Strings.ResourceManager.GetString("Button_Caption_Ok"),
                Width = 50,
                Height = 20,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                Margin = new Thickness(0, 5, 5, 5),
                BorderThickness = new Thickness(0),
                BorderBrush = Brushes.WhiteSmoke
            };

            content.Children.Add(contentItem0);
            content.Children.Add(contentItem1);

            Grid.SetRow(contentItem0, 0);
            Grid.SetRow(contentItem1, 1);

            window.Content = content;
            window.Width = 400;
            window.Height = 200;
            window.Title = Resources.Strings.ResourceManager.GetString("TeltaTro_Raster_Title");

            window.Icon = new BitmapImage(Helper.GetImagePathUri("TeltatroRaster_16x16.png"));
            
            string version = Helper.GetRasterAddinVersion();
            string[] versionInfo = null;
            if (!string.IsNullOrEmpty(version))
            {
                versionInfo = version.Split('.');
            }

            if (versionInfo != null && versionInfo.Length == 4)
            {
                window.Title = string.Format(Resources.Strings.ResourceManager.GetString("RasterAddIn_About_CaptionWithVersionInfo"), versionInfo[0] + "." + versionInfo[1], versionInfo[3]);
            }
            else
            {
                window.Title = Resources.Strings.ResourceManager.GetString("RasterAddIn_About_Caption");
            }
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // The OK button only closes the window, which ends the blocking ShowDialog call.
            contentItem1.Click += (sender, e) =>
            {
                window.Close();
            };

            window.ShowDialog();
        }
    }
}
