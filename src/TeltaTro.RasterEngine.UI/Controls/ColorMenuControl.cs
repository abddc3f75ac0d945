using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The colour table menu: the active colour table, the colour tool and the help.
    /// </summary>
    public class ColorMenuControl : RibbonMenuControlBase
    {
        /// <summary>
        /// Creates the menu.
        /// </summary>
        public ColorMenuControl()
        {
            AddLabel("ActiveColorTable.DisplayName");
            AddButton(Strings.WindowCaption_Color, "AdvancedColorCommand");
            AddButton(Strings.Button_Caption_Help, "HelpCommand");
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
