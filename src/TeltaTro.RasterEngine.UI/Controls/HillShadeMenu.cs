using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The hillshade menu: the hillshade tool and the help.
    /// </summary>
    public class HillShadeMenu : RibbonMenuControlBase
    {
        /// <summary>
        /// Creates the menu.
        /// </summary>
        public HillShadeMenu()
        {
            AddButton(Strings.WindowCaption_Hillshade, "HillShadeCommand");
            AddButton(Strings.Button_Caption_Help, "HelpCommand");
        }

        /// <summary>
        /// Opens or closes the menu.
        /// </summary>
        public void ToggleHillShadePopup()
        {
            TogglePopup(false);
        }
    }
}
