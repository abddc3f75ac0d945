using System.Collections.Generic;
using System.Windows.Controls;
using TeltaTro.RasterEngine.OM;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// The non-generic part of <see cref="AddInCommandBase{T}"/>: kept apart because a generic class loads the
    /// signatures of all its members, and this one names WPF, which is missing where the tests run.
    /// </summary>
    public abstract class AddInCommandBaseCore
    {
        /// <summary>
        /// The tool windows the add-in docked, by kind.
        /// </summary>
        public static IDictionary<RasterAddInWindowType, UserControl> RasterUserControlList
        {
            get { return MiProAddInBase.RasterUserControlList; }
        }
    }
}
