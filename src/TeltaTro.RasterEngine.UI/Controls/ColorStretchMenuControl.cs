using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The colour stretch menu: the field and band the stretch applies to, and the colour tool.
    /// </summary>
    public class ColorStretchMenuControl : RibbonMenuControlBase
    {
        /// <summary>
        /// Creates the menu.
        /// </summary>
        public ColorStretchMenuControl()
        {
            AddLabel("SelectedFieldInfo.Name");
            AddLabel("SelectedPseudoBandInfo.Name");
            AddButton(Strings.WindowCaption_Color, "AdvancedColorCommand");
        }

        /// <summary>
        /// Opens or closes the menu.
        /// </summary>
        public void ToggleColorStretchPopup()
        {
            TogglePopup(false);
        }
    }
}
