namespace TeltaTro.RasterEngine.UI
{
    /// <summary>
    /// Help topics of the ribbon controls; the value is the help context id.
    /// </summary>
    public enum HelpTopic
    {
        /// <summary>Default topic of the raster ribbon controls.</summary>
        Adv_Misc_Float_Converter_Dialog_Desc = 20100,

        /// <summary>The raster preferences dialog.</summary>
        Adv_Raster_Preferences_Dlg = 20101
    }
}
