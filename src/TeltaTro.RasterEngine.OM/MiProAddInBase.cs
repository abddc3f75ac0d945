using System.Collections.Generic;
using System.Windows.Controls;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// The add-in as the host loads it: keeps the host and the add-in's MapBasic application, starts and stops
    /// the add-in, and keeps the tool windows it docked.
    /// </summary>
    public abstract class MiProAddInBase : IAddIn
    {
        private static readonly List<MiWindow> AddInWindows = new List<MiWindow>();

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

        private static class UserControls
        {
            // Apart from the add-in class, so that the class also loads where WPF is missing.
            public static readonly IDictionary<RasterAddInWindowType, UserControl> List = new Dictionary<RasterAddInWindowType, UserControl>();
        }
    }
}
