using System.Collections.Generic;

namespace TeltaTro.RasterEngine.UI
{
    /// <summary>
    /// Maps help context ids to pages of the miraster help collection.
    /// </summary>
    public static class HelpTopicProvider
    {
        private const string HelpRoot = "qthelp://miraster/doc/help/";
        private const string IntroductionPage = "introduction/introduction.html";

        private static readonly Dictionary<int, string> _pages = new Dictionary<int, string>
        {
            { 20049, "about/copyright.html" },
            { 20050, "about/about.html" },
            { (int)HelpTopic.Adv_Misc_Float_Converter_Dialog_Desc, "ribbon/raster_tab.html" },
            { (int)HelpTopic.Adv_Raster_Preferences_Dlg, "preferences/raster_preferences.html" }
        };

        /// <summary>
        /// Returns the help page URL of the help id; unknown ids give the introduction page.
        /// </summary>
        public static string GetHelpUrl(int helpId)
        {
            return HelpRoot + (_pages.TryGetValue(helpId, out string page) ? page : IntroductionPage);
        }
    }
}
