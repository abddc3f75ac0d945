/*
 * Runs the split ribbon button that groups profile tools. Executing it selects its child named
 * InteractiveCrossSection as the application's current custom tool.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using System.Linq;
    using RasterEngine.UI.Common;
    using RasterEngine.UI.Helpers;
    using RasterEngine.UI.ViewModels;
    using RasterEngine.OM;
    using Types;

    public class InteractiveProfileSplitButtonCommand<T> : AddInCommandBase<T>
        where T : IRibbonSplitControl
    {
        public InteractiveProfileSplitButtonCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.None)
        {
            // Registers the split button with the shared enable behaviour used by the draw-tool
            // buttons.
            RasterToolButtonEnableBehavior.Instance.AddRibbonButton(this.RibbonButton);
        }

        public override bool CanExecute(object parameter)
        {
            // Returns true whatever the parameter, so this command never reports itself as
            // unavailable.
            return true;
        }

        public override void Execute(object parameter)
        {
            // The child is matched by exact name, and the cast is applied to that match. If no
            // child has the name, FirstOrDefault returns null and nothing is selected.
            var crossSectionButton = ((IControlGroup)this.RibbonButton).Controls
                            .Where(control => control.Name.Equals("InteractiveCrossSection")).Cast<IRibbonToolButtonControl>()
                            .FirstOrDefault();

            if (crossSectionButton != null)
            {
                this.TeltaTroApplication.SetCurrentCustomTool(crossSectionButton.ToolButtonId);
            }
        }
    }
}
