using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows;
using TeltaTro.RasterEngine.UI.Addin;
using TeltaTro.RasterEngine.UI.Resources;


namespace BackStageAddIn
{
    /// <summary>
    /// Interaction logic for AdvancedAboutSection.xaml
    /// </summary>
    public partial class AdvancedAboutSection : UserControl
    {
        private const int HelpIdAbout = 20050;
        private const int HelpIdAboutCopyright = 20049;

        public AdvancedAboutSection()
        {
            InitializeComponent();
            imgRaster.Source = new BitmapImage(Helper.GetImagePathUri("TeltatroRaster_48x48.png"));

            // Get the version
            string version = Helper.GetRasterAddinVersion();

            // Split the version - this will be in the form of 4.5.0.651.  
            //  4.5.0 should be presented to the user and 651 is the private build number
            string[] versionParts = null;
            if (!string.IsNullOrEmpty(version))
            {
                versionParts = version.Split('.');
            }

            // Show the version if it has 4 elements
            if (versionParts != null && versionParts.Length == 4)
            {
                txtAddInCaption.Text = string.Format(Strings.ResourceManager.GetString("RasterAddIn_About_CaptionWithVersionInfo"), versionParts[0] + "." + versionParts[1],
                                                     versionParts[3]); 
            }
            else
            {
                // Default - Old version string does not contain any version information
                txtAddInCaption.Text = Strings.ResourceManager.GetString("RasterAddIn_About_Caption"); 
            }
        }

        private void BtnHelp_OnClick(object sender, RoutedEventArgs e)
        {
            Helper.InvokeHelp(HelpIdAbout);
        }

        private void BtnCopyright_OnClick(object sender, RoutedEventArgs e)
        {
            Helper.InvokeHelp(HelpIdAboutCopyright);
        }

        private void BtnDocumentation_OnClick(object sender, RoutedEventArgs e)
        {
            // Get the documentation folder
            var folderName = System.IO.Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            var pdfFile = System.IO.Path.Combine(folderName, @"Documentation\TeltaTroProRasterReleaseNotes.pdf");
            if (!string.IsNullOrEmpty(pdfFile))
            {
                // Opens the PDF with the program associated with .pdf files.
                Process.Start(pdfFile);
            }
        }
    }
}
