namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// What changed in the render settings being saved.
    /// </summary>
    public enum ColorChangeType
    {
        /// <summary>The display mode (render style).</summary>
        DisplayMode,

        /// <summary>Another property (field, bands, underview).</summary>
        PropertyChange
    }
}
