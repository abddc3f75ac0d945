namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The colour settings a ribbon control is about to change.
    /// </summary>
    public enum ColorChangeOptions
    {
        /// <summary>None in particular (the colour tool).</summary>
        None,

        /// <summary>The colour table.</summary>
        ColorTableChange,

        /// <summary>The colour stretch.</summary>
        ColorStretchChange,

        /// <summary>The display template.</summary>
        CustomizeTemplate
    }
}
