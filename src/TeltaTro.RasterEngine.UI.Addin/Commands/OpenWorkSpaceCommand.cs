/*
 * Command that runs MapBasic menu command 132 through MiMapBasicUtility.ExecuteMapBasicCommand,
 * whatever its parameter is.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using TeltaTro.RasterEngine.OM;
    using UI.Common.Commands;

    public class OpenWorkSpaceCommand : RelayCommand
    {
        public OpenWorkSpaceCommand() : base(_ => MiMapBasicUtility.ExecuteMapBasicCommand(
            "run menu command 132"))
        { }
    }
}
