namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// What a selection change in the host was; 0 means none.
    /// </summary>
    public enum TableActionType
    {
        Add = 1,
        Chg,
        ObjectSelection,
        InformationTool
    }
}
