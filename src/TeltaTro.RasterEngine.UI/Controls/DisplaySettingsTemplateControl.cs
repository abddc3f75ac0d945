namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The display-template tool window.
    /// </summary>
    public class DisplaySettingsTemplateControl : RasterUserControlBase
    {
    }
}
