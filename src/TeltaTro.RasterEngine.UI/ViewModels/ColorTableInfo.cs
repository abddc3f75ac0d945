namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// A colour table of the render settings.
    /// </summary>
    public class ColorTableInfo
    {
        /// <summary>
        /// Names the colour table.
        /// </summary>
        public ColorTableInfo(string displayName)
        {
            DisplayName = displayName;
        }

        /// <summary>
        /// The name shown for the colour table.
        /// </summary>
        public string DisplayName { get; }
    }
}
