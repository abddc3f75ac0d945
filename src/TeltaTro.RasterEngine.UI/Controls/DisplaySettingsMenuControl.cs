using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The display template menu: opens the display-template tool.
    /// </summary>
    public class DisplaySettingsMenuControl : RibbonMenuControlBase
    {
        /// <summary>
        /// Creates the menu.
        /// </summary>
        public DisplaySettingsMenuControl()
        {
            AddButton(Strings.DisplaySettings_CustomTemplates, "LoadTemplateCommand");
        }

        /// <summary>
        /// Opens or closes the menu; only closes it when <paramref name="close"/> is true.
        /// </summary>
        public void ToggleColorPopup(bool close)
        {
            TogglePopup(close);
        }
    }
}
