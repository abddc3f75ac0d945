/*
 * Command that runs MapBasic menu command 102 through MiMapBasicUtility.ExecuteMapBasicCommand,
 * whatever its parameter is.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using TeltaTro.RasterEngine.OM;
    using UI.Common.Commands;

    public class OpenTableCommand : RelayCommand
    {
        public OpenTableCommand() : base(_ => MiMapBasicUtility.ExecuteMapBasicCommand(
            "run menu command 102"))
        { }
    }
}
