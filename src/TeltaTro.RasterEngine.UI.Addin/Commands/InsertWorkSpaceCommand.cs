/*
 * Command that runs MapBasic menu command 108 through MiMapBasicUtility.ExecuteMapBasicCommand,
 * whatever its parameter is.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using TeltaTro.RasterEngine.OM;
    using UI.Common.Commands;

    public class InsertWorkSpaceCommand : RelayCommand
    {
        public InsertWorkSpaceCommand() : base(_ => MiMapBasicUtility.ExecuteMapBasicCommand(
            "run menu command 108"))
        { }
    }
}
