/*
 * Process-wide singleton that enables or disables the registered ribbon buttons together. Its
 * private constructor subscribes once to the host's front-window and layer events. It re-evaluates
 * when a mapper becomes the front window, or when a non-thematic layer of the front window is
 * added, removed or unloaded. Buttons are enabled when the utility's query for current visible
 * grid layers returns any.
 */
using System.Linq;
using TeltaTro.RasterEngine.OM;
using System.Collections.Generic;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.Addin
{
  public class RasterToolButtonEnableBehavior
  {      
      private static readonly RasterToolButtonEnableBehavior RasterToolButtonEnable = new RasterToolButtonEnableBehavior();
      public static RasterToolButtonEnableBehavior Instance
      {
          get
          {
              return RasterToolButtonEnable;
          }
      }

      readonly MiMapBasicUtility mbu = new MiMapBasicUtility();

      /// <summary>
      /// Buttons are only ever added here, and all of them get the same enabled state.
      /// </summary>
      readonly List<IControl> ribbonButtons;
      public void AddRibbonButton(IControl ribbonButton)
      {
          ribbonButtons.Add(ribbonButton);
      }

      private RasterToolButtonEnableBehavior()
      {
          ribbonButtons = new List<IControl>();
          MiApplication.MiAppEvents.FrontWindowChanged += OnFrontWindowChanged;
          MiApplication.MiAppEvents.LayerUpdated += OnMapperLayerUpdated;
      }

      void Instance_TableAddRemoveEvent(object sender, TableActionEventAgrs e)
      {
          EnableRasterToolButtons();
      }

      void OnMapperLayerUpdated(object sender, LayerEventArgs e)
      {
          if (e.EventType == LayerEventTypes.Added ||
              e.EventType == LayerEventTypes.Removed ||
              e.EventType == LayerEventTypes.Unloaded)
          {
              // Window ids are compared as strings, because the front window id comes back as
              // text.
              if ((e.WindowInfo.WindowId.ToString() == MiMapBasicUtility.GetFrontWindowId) && !MiMapBasicUtility.IsLayerThematic(e.LayerNumber))
              {
                  EnableRasterToolButtons();
              }
          }
      }

      void OnFrontWindowChanged(object sender, IWindowInfo windowInfo)
      {
          if (windowInfo != null && windowInfo.WindowType == WindowType.Mapper)
          {
              EnableRasterToolButtons();
          }
      }

      private void EnableRasterToolButtons()
      {
          var layers = mbu.GetCurrentVisibleGridLayers(true, false);
          // A null result leaves every button in its current state.
          if (layers != null)
          {
              bool isPresent = layers.Any();
              foreach (IControl control in ribbonButtons)
              {
                  control.Enabled = isPresent;
              }
          }
      }
  }
}
