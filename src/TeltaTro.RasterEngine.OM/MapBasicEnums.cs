namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// MapBasic codes the add-in reads.
    /// </summary>
    public static class MapBasicEnums
    {
        /// <summary>
        /// The kinds of map object.
        /// </summary>
        public enum OBJ_INFO_TYPE
        {
            OBJ_LINE = 1,
            OBJ_POLYGON = 2
        }
    }
}
