namespace TeltaTro.RasterEngine.UI.Controls.CellValue
{
    /// <summary>
    /// Names of the cell-value ribbon controls.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// The name of the full-mode tool button inside the cell-value split button.
        /// </summary>
        public const string CommandCellValueFullControl = "CellValueFullModeControl";
    }
}
