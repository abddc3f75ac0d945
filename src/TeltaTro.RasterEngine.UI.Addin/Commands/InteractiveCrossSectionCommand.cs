using OM=TeltaTro.RasterEngine.OM;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    /// <summary>
    /// Enables the user to draw a line feature over a raster and launch 
    /// the cross section window and analysis instantly.
    /// </summary>
    public class InteractiveCrossSectionCommand<T> : InteractiveMapperDrawToolCommandBase<T>
        where T : IRibbonToolButtonControl

    {
        /// <summary>
        /// Create the cross section command using the TeltaTro.Types.IRibbonToolButtonControl.
        /// </summary>
        /// <param name="addIn">addin</param>
        /// <param name="teltaTroApplication">Teltatro application</param>
        /// <param name="ribbonButton">ribbon button control</param>
        public InteractiveCrossSectionCommand(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton) 
            : base(addIn, teltaTroApplication, ribbonButton, OM.RasterAddInWindowType.CrossSection)
        {
        }

        /// <summary>
        /// Overloaded method which allows the user to select a CrossSection Line and 
        /// then later opens that as a dock panel as soon as the user draws the line.
        /// </summary>
        protected override void LaunchCrossSectionWindow()
        {
            // This runs CrossSectionCommand with no gallery item of its own. This tool's
            // RibbonButton is passed as the command parameter, so the window opens through the
            // same path as the gallery command.
            new CrossSectionCommand<IRibbonGalleryItem>(AddIn,TeltaTroApplication,null).Execute(RibbonButton);
        }
    }
}
