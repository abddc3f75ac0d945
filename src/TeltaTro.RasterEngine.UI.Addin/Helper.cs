/*
 * Static helpers that resolve image URIs next to the executing assembly, find the host
 * executable's folder, open a help topic in the help viewer, and read the installed product
 * version from the registry.
 */
using System;
using System.IO;
using System.Reflection;
using Teltatro.MiPro.Help;
using Microsoft.Win32;

namespace TeltaTro.RasterEngine.UI.Addin
{
    public class Helper
    {
        public static Uri GetImagePathUri(string imageName)
        {
            Uri localPath = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            string directory = Path.GetDirectoryName(localPath.LocalPath);
            // Images are looked up in an Images subfolder beside the assembly, so "a.png" resolves
            // to that folder's a.png.
            if (directory != null) return new Uri(Path.Combine(directory, "Images\\", imageName), UriKind.Absolute);
            return new Uri(string.Empty);
        }

        public static string GetHostApplicationDirectory()
        {
            string[] cmndLineArgs = Environment.GetCommandLineArgs();

            // The first command-line argument is the host executable, so its directory is the host
            // installation folder.
            string hostApplicationDirectory = Path.GetDirectoryName(cmndLineArgs[0]);

            return hostApplicationDirectory;
        }

        public static void InvokeHelp(int helpId)
        {
            string url = HelpTopicProvider.GetHelpUrl(helpId);

            string installationFolder = GetHostApplicationDirectory();
            string helpFolderUrl = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"miraster.qhc");
            
            // The viewer is rooted in the host's QT subfolder, while the help collection file
            // comes from this app domain's base directory.
            var help = new HelpViewerInvoker(Path.Combine(installationFolder, @"QT\"));
            help.InvokeHelp(helpFolderUrl, url, "");
        }
        public static string GetRasterAddinVersion()
        {
            string softwarePath = @"Software\TeltaTro\TeltaTro\Raster\400";
            string productVersion = "";
            // A missing key leaves the version as an empty string.
            RegistryKey rasterAddin = Registry.LocalMachine.OpenSubKey(softwarePath);
            if (rasterAddin != null)
            {
                productVersion = (string)rasterAddin.GetValue("ProductVersion");
                rasterAddin.Close();
            }
            return productVersion;
        }
    }
}
