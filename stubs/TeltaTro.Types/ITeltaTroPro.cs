// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System;

namespace TeltaTro.Types
{
    /// <summary>
    /// The host program as an add-in sees it.
    /// </summary>
    public interface ITeltaTroPro
    {
        /// <summary>
        /// The ribbon.
        /// </summary>
        IRibbon Ribbon { get; }

        /// <summary>
        /// The status bar.
        /// </summary>
        IControlGroup StatusBar { get; }

        /// <summary>
        /// The backstage.
        /// </summary>
        IBackStage BackStage { get; }

        /// <summary>
        /// The handle of the main window.
        /// </summary>
        IntPtr MainHwnd { get; }

        /// <summary>
        /// Docks tool windows.
        /// </summary>
        IDockingManager DockingManager { get; }

        /// <summary>
        /// Runs background tasks.
        /// </summary>
        IBackgroundTaskManager BackgroundTasks { get; }

        /// <summary>
        /// Arms the map tool of a tool button.
        /// </summary>
        void SetCurrentCustomTool(int toolButtonId);

        /// <summary>
        /// Runs a MapBasic statement.
        /// </summary>
        void RunMapBasicCommand(string command, bool flag);

        /// <summary>
        /// Evaluates a MapBasic expression and answers its value as text.
        /// </summary>
        string EvalMapBasicCommand(string expression);

    /// <summary>
    /// Whether the user's licence covers the named feature.
    /// </summary>
    bool IsFeatureLicensed(string featureName);

        /// <summary>
        /// Raised when the front window changes.
        /// </summary>
        event EventHandler<IWindowInfo> FrontWindowChanged;

        /// <summary>
        /// Raised when a window is activated.
        /// </summary>
        event EventHandler<WindowActivatedEventArgs> WindowActivated;

        /// <summary>
        /// Raised when the content of a window changes.
        /// </summary>
        event EventHandler<IWindowInfo> WindowChanged;

        /// <summary>
        /// Raised when a window is closed.
        /// </summary>
        event EventHandler<IWindowInfo> WindowClosed;

        /// <summary>
        /// Raised when a window is docked, floated or hidden.
        /// </summary>
        event EventHandler<WindowStateChangedEventArgs> WindowStateChanged;

        /// <summary>
        /// Raised when a layer is added, removed or unloaded.
        /// </summary>
        event EventHandler<LayerEventArgs> LayerUpdated;

        /// <summary>
        /// Raised when the layers selected in the layer list change.
        /// </summary>
        event EventHandler<LayerSelectionEventArgs> LayerSelectionChanged;

        /// <summary>
        /// Raised when the Close All command has run.
        /// </summary>
        event EventHandler CloseAllExecuted;

        /// <summary>
        /// Raised when tables are closed.
        /// </summary>
        event EventHandler TablesClosed;

        /// <summary>
        /// Raised when a table is opened.
        /// </summary>
        event EventHandler TableOpened;
    }
}
