using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Create Raster menu: opens the gridding tool.
    /// </summary>
    public class CreateRasterMenuControl : RibbonMenuControlBase
    {
        /// <summary>
        /// Creates the menu.
        /// </summary>
        public CreateRasterMenuControl()
        {
            AddButton(Strings.WindowCaption_Gridding, "CreateRasterCommand");
        }

        /// <summary>
        /// Opens or closes the menu.
        /// </summary>
        public void ToggleCreateRasterPopup()
        {
            TogglePopup(false);
        }
    }
}
