/*
 * Base class for ribbon tool buttons that draw a polyline on the map and plot profile series for
 * it. Execute takes a snapshot of the drawn polyline points, lets the subclass open its profiling
 * window and then locates the window's ProfilingBaseVM through the cached control for this window
 * type. It carries the old options over, sets the view points and adds one series for each visible
 * grid layer. The constructor subscribes to selection, layer-update and close-all events, and each
 * of these clears the plotted series.
 */
namespace TeltaTro.RasterEngine.UI.Addin.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using RasterEngine.UI.ViewModels;
    using RasterEngine.OM;
    using RasterEngine.OM.ApplicationServices.Events;
    using RasterEngine.OM.Events.Args;
    using Types;

    public abstract class InteractiveMapperDrawToolCommandBase<T> : AddInCommandBase<T>
        where T : IRibbonToolButtonControl
    {
        /// <summary>
        /// Holds the polyline points captured by the last Execute; the event handlers clear series
        /// only if this holds points.
        /// </summary>
        private readonly List<Point> previousPoints;

        protected InteractiveMapperDrawToolCommandBase(RasterAddIn addIn, ITeltaTroPro teltaTroApplication, T ribbonButton, RasterAddInWindowType addInWindowType)
            : base(addIn, teltaTroApplication, ribbonButton, addInWindowType)
        {
            this.previousPoints = new List<Point>();
            // Removing the handler before adding it keeps a single subscription for this instance
            // even if the same handler is already attached.
            this.AddIn.MiObjSelChange -= this.AddInOnMiObjSelChange;
            this.AddIn.MiObjSelChange += this.AddInOnMiObjSelChange;
            MiApplication.MiAppEvents.LayerUpdated += this.OnMapperLayerUpdated;
            MiApplication.MiAppEvents.CloseAllExecuted += this.OnTeltaTroCloseAllExecuted;

            RasterToolButtonEnableBehavior.Instance.AddRibbonButton(this.RibbonButton);
        }

        protected ProfilingBaseVM GetCrossSectionViewModel()
        {
            this.InValidateAddInWindowList();
            System.Windows.Controls.UserControl userControl;
            MiProAddInBase.RasterUserControlList.TryGetValue(this.RasterAddInWindowType, out userControl);
            if (userControl != null)
            {
                // Returns null when no control is cached or its DataContext is not a
                // ProfilingBaseVM.
                if (userControl.DataContext is ProfilingBaseVM crossSectionViewModel)
                {
                    return crossSectionViewModel;
                }
            }

            return null;
        }

        protected abstract void LaunchCrossSectionWindow();

        public override void Execute(object parameter)
        {
            // This is captured before LaunchCrossSectionWindow, which may rebind the window to a
            // new view model whose options are copied from this one.
            var originalCrossSectionViewModel = this.GetCrossSectionViewModel();

            this.previousPoints.Clear();
            // The list is cleared and refilled so it always reflects only the polyline just drawn.
            this.previousPoints.AddRange(MiMapBasicUtility.InteractiveCrossSectionPolyLinePoints());

            this.LaunchCrossSectionWindow();

            var newCrossSectionViewModel = this.GetCrossSectionViewModel();

            // Line of sight needs exactly two points: for example, a three-vertex polyline with
            // LineOfSightApplicable true returns here and plots nothing.
            if (newCrossSectionViewModel != null && newCrossSectionViewModel.LineOfSightApplicable && this.previousPoints.Count != 2)
            {
                return;
            }

            if (newCrossSectionViewModel != null && originalCrossSectionViewModel != null)
            {
                // The previous view model's Options object is shared with the new one, so later
                // changes to it show up in both.
                newCrossSectionViewModel.Options = originalCrossSectionViewModel.Options;
            }

            this.CalculateCrossSectionSeries();
        }

        private void CalculateCrossSectionSeries()
        {
            var rasterTableNames = new MiMapBasicUtility().GetCurrentVisibleGridLayers(true, false);

            var newCrossSectionViewModel = this.GetCrossSectionViewModel();

            if (newCrossSectionViewModel != null)
            {
                // Old series are cleared only when points were captured; with no points, earlier
                // series remain and the new series get an empty point list.
                if (this.previousPoints.Count > 0)
                {
                    newCrossSectionViewModel.ClearCrossSectionSeries();
                }

                MiMapBasicUtility.ExecuteMapBasicCommand("run menu command 304");
                // Options are set before the series are added, so every series is built with the
                // current source and destination view points.
                this.SetCrossSectionOptions(newCrossSectionViewModel, this.previousPoints);

                foreach (var tableName in rasterTableNames)
                {
                    // One series per visible grid layer, each called with the same captured points
                    // and fixed arguments.
                    newCrossSectionViewModel.AddCrossSectionSeries(
                        this.previousPoints,
                        tableName,
                        -1,
                        false,
                        null,
                        1,
                        0,
                       0);
                }
            }
        }

        /// <summary>
        /// Uses the first point as the source and the last as the destination. For a single point,
        /// both are that point. With no points, nothing is set.
        /// </summary>
        protected virtual void SetCrossSectionOptions(ProfilingBaseVM crossSectionViewModel, List<Point> points)
        {
            var pointsCount = points.Count;

            if (pointsCount < 1)
            {
                return;
            }

            // Each view point keeps the offset already stored in Options, so only its X and Y come
            // from the polyline.
            crossSectionViewModel.Options.SourceViewPoint = new LineOfSightViewPoint(
                points[0].X,
                points[0].Y,
                crossSectionViewModel.Options.SourceOffSet);

            crossSectionViewModel.Options.DestinationViewPoint = new LineOfSightViewPoint(
                points[pointsCount - 1].X,
                points[pointsCount - 1].Y,
                crossSectionViewModel.Options.DestinationOffSet);
        }

        private void AddInOnMiObjSelChange(object sender, MiObjSelChangeEventArgs selectionChangeEventArgs)
        {
            var crossSectionViewModel = this.GetCrossSectionViewModel();
            // Series are cleared only when a view model exists, points were captured and the
            // selection type's integer value is positive.
            if (crossSectionViewModel != null && this.previousPoints.Count > 0 &&
                (int)selectionChangeEventArgs.SelectionType > 0)
            {
                crossSectionViewModel.ClearCrossSectionSeries();
            }
        }

        private void OnMapperLayerUpdated(object sender, LayerEventArgs layerEventArgs)
        {
            this.ClearCrossSection();
        }

        private void OnTeltaTroCloseAllExecuted(object sender, EventArgs eventArgs)
        {
            this.ClearCrossSection();
        }

        /// <summary>
        /// Clears the series, calls the MapBasic subroutine UpdateSelectedObjs with no arguments
        /// and then refreshes series selection, in that order.
        /// </summary>
        private void ClearCrossSection()
        {
            var crossSectionViewModel = this.GetCrossSectionViewModel();
            if (crossSectionViewModel != null)
            {
                crossSectionViewModel.ClearCrossSectionSeries();
                this.AddIn.ThisApplication.CallMapBasicSubroutine("UpdateSelectedObjs", new string[0]);
                crossSectionViewModel.UpdateSeriesSelection();
            }
        }
    }
}
