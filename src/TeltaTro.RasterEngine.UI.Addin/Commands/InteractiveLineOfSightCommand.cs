/*
 * Interactive line-of-sight drawing tool. It opens the line-of-sight window through
 * LineOfSightCommand and turns off plan output before applying the base start and end view points.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using System.Collections.Generic;
    using System.Windows;
    using RasterEngine.UI.ViewModels;
    using RasterEngine.OM;
    using Types;

    public class InteractiveLineOfSightCommand<T> : InteractiveMapperDrawToolCommandBase<T>
        where T : IRibbonToolButtonControl
    {
        public InteractiveLineOfSightCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton)
            : base(addIn, teltaTroApplication, ribbonButton, RasterAddInWindowType.LineOfSight)
        {
        }

        protected override void LaunchCrossSectionWindow()
        {
            // A null ribbon button is passed, and the button that triggered this tool is handed
            // over as Execute's parameter.
            var lineOfSightCommand = new LineOfSightCommand<IRibbonGalleryItem>(this.AddIn, this.TeltaTroApplication, null);
            lineOfSightCommand.Execute(this.RibbonButton);
        }

        protected override void SetCrossSectionOptions(ProfilingBaseVM crossSectionViewModel, List<Point> points)
        {
            // This is set before the base call, so plan output is already off when the view points
            // are assigned.
            crossSectionViewModel.ShowPlanOutput = false;
            base.SetCrossSectionOptions(crossSectionViewModel, points);
        }
    }
}
