using System;

namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// A table was opened or closed in the host.
    /// </summary>
    public class TableActionEventAgrs : EventArgs
    {
    }
}
