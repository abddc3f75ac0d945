namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// A table open in the host, as TableInfo describes it.
    /// </summary>
    public class MiTable : IMiTable
    {
        private const int RasterKind = 4;
        private const int VectorKind = 0;

        /// <summary>
        /// Reads the table with the given number (1 = first open table) from the host.
        /// </summary>
        public MiTable(int tableNumber)
        {
            TableAlias = TableInfo(tableNumber, 1);
            TableFileName = TableInfo(tableNumber, 2);
            int kind = int.Parse(TableInfo(tableNumber, 3));
            IsRasterImage = kind == RasterKind;
            IsVectorTable = kind == VectorKind;
            ImageFileName = TableInfo(tableNumber, 4);
            IsRasterHandlerUsed = TableInfo(tableNumber, 5) == "T";
        }

        /// <summary>
        /// The raster or grid file of the table; empty for a vector table.
        /// </summary>
        public string ImageFileName { get; }

        /// <summary>
        /// The .tab file.
        /// </summary>
        public string TableFileName { get; }

        /// <summary>
        /// The name of the table in the session.
        /// </summary>
        public string TableAlias { get; }

        /// <summary>
        /// Whether the table is a raster image.
        /// </summary>
        public bool IsRasterImage { get; }

        /// <summary>
        /// Whether the host reads the table through the raster handler.
        /// </summary>
        public bool IsRasterHandlerUsed { get; }

        /// <summary>
        /// Whether the table holds vector objects.
        /// </summary>
        public bool IsVectorTable { get; }

        private static string TableInfo(int tableNumber, int code)
        {
            return MiMapBasicUtility.EvalMapBasicCommand(string.Format("TableInfo({0}, {1})", tableNumber, code));
        }
    }
}
