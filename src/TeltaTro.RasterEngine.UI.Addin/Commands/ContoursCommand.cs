/*
 * Opens the Contours tool as a docked pane when its ribbon gallery item is run. Execute builds a
 * fresh ContoursViewModel on every run and then looks in the shared
 * MiProAddInBase.RasterUserControlList for a control already registered under
 * RasterAddInWindowType.Contours. Only when none is found does it create the Contours control,
 * register it, wrap it for the host's docking manager and record the resulting MiWindow with the
 * add-in. On both paths the pane is brought forward, and any exception is logged and shown to the
 * user instead of escaping the command.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using Common.Logging;
    using Common.MI;
    using TeltaTro.RasterEngine.Common.Utilities;
    using TeltaTro.RasterEngine.Common.Utilities.CrossPlatform;
    using TeltaTro.RasterEngine.Common.Utilities.CrossPlatform.Processing.Contours;
    using TeltaTro.RasterEngine.OM;
    using TeltaTro.Types;
    using ViewModels.Analysis;
    using UI.Resources;
    using System;
    using System.Collections.Generic;
    using Controls;
    using ViewModels;
    using System.Windows.Controls;

    public class ContoursCommand<T> : AddInCommandBase<T> where T : IRibbonGalleryItem
    {
        public ContoursCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.Contours)
        {
        }

        public override void Execute(object parameter)
        {
            try
            {
                WriteToMiSense_ToolOpened(RasterAddInWindowType.Contours);//MI_SENSE_CODE

                UserControl contoursWindow;

                // Create view model.
                ContoursViewModel contoursVm = new ContoursViewModel();
                InValidateAddInWindowList();

                // TryGetValue leaves contoursWindow null when no Contours control is registered
                // yet, and that null is what selects the creation branch below.
                MiProAddInBase.RasterUserControlList.TryGetValue(RasterAddInWindowType.Contours,
                    out contoursWindow);

                contoursVm.TaskTile = Strings.ResourceManager.GetString("Ribbon_Contour");
                contoursVm.TaskDescription = Strings.ResourceManager.GetString("Ribbon_Contour_TooltipDescripton");
                contoursVm.TaskImageName = "regionContours_16x16.png";
                InitVmEventHandler(contoursVm);

                if (contoursWindow == null)
                {
                    var rasterControl = new Contours();
                    rasterControl.ControlName = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CONTOURS;
                    contoursWindow = rasterControl;
                    var dockingProperties = AddDockingProperties(
                        RasterAddInConstants.RASTERADDIN_WINDOWNAME_CONTOURS, 500,
                        RasterAddInConstants.RASTERADDIN_WINDOWICON_CONTOURS);

                    // Registering the control before docking means the next Execute finds it
                    // through TryGetValue and takes the reuse path, so no second pane is docked.
                    MiProAddInBase.RasterUserControlList.Add(new KeyValuePair<RasterAddInWindowType, System.Windows.Controls.UserControl>
                        (RasterAddInWindowType.Contours, contoursWindow));
                    contoursWindow.DataContext = contoursVm;

                    // ViewToContractAdapter turns the WPF control into an add-in contract, and the
                    // insulator carries the window name so the host's DockUserControl can dock it.
                    var nativeHandleContractInsulator = new TeltaTro.Types.NativeHandleContractInsulator(
                        System.AddIn.Pipeline.FrameworkElementAdapters.ViewToContractAdapter(contoursWindow))
                    {
                        Name = RasterAddInConstants.RASTERADDIN_WINDOWNAME_CONTOURS
                    };

                    // The docked result, the caption read from resources, and the Contours type
                    // and name are combined in an MiWindow, which AddToAddinWindowList then
                    // records with the add-in.
                    var window =
                        new MiWindow(TeltaTroApplication.DockingManager.DockUserControl(nativeHandleContractInsulator,
                            Strings.ResourceManager.GetString("WindowCaption_Contours"), dockingProperties), "",
                            RasterAddInWindowType.Contours, RasterAddInConstants.RASTERADDIN_WINDOWNAME_CONTOURS);
                    AddIn.AddToAddinWindowList(window);
                }

                // Reached on both paths, so running the command while the pane is already open
                // just switches to its tab.
                SetActiveTab(RasterAddInConstants.RASTERADDIN_WINDOWNAME_CONTOURS);
            }
            catch (Exception ex)
            {
                UI.Helpers.LogUtil.WriteLog(ex);
                MiApplication.ExceptionUtility.DisplayMessage(ex);
            }
        }
    }
}
