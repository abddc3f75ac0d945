using System.Collections.Generic;
using System.Windows.Controls;
using TeltaTro.RasterEngine.OM;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// What the add-in's commands share whatever their ribbon control. Kept out of the generic
    /// <see cref="AddInCommandBase{T}"/>, so that the commands also load where WPF is missing (Mono).
    /// </summary>
    public abstract class AddInCommandBase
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
