using System;
using System.Collections.Generic;
using System.Windows;
using TeltaTro.RasterEngine.Common.Events;
using TeltaTro.RasterEngine.IO;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The line-of-sight window: the profile along a sight line, with which of its points the source sees.
    /// </summary>
    public class LineOfSightViewModel : ProfilingBaseVM
    {
        /// <summary>
        /// Creates the view model (see <see cref="ProfilingBaseVM"/>).
        /// </summary>
        public LineOfSightViewModel(Action<ProfilingBaseVM, Point?> showMarkerOnMap, Action<ProfilingBaseVM> changeMarkerStyle, Action callSelChangeHandler, bool lineOfSightApplicable)
            : base(showMarkerOnMap, changeMarkerStyle, callSelChangeHandler, lineOfSightApplicable)
        {
        }

        /// <summary>
        /// Raised when the view is to show a message.
        /// </summary>
        public event EventHandler<MessageUIEventArgs> RequestMessageDisplay;

        /// <summary>
        /// Whether a selected line is taken as a new sight line (not while the profile is locked).
        /// </summary>
        public bool AllowExecution
        {
            get { return !IsProfileLocked; }
        }

        /// <summary>
        /// Asks the view to show a message.
        /// </summary>
        public void OnRequestMessageDisplay(MessageUIEventArgs args)
        {
            RequestMessageDisplay?.Invoke(this, args);
        }

        /// <summary>
        /// Marks the samples the source (ground of the first sample plus its offset) sees: a sample is seen when
        /// no sample between rises above the straight sight line to it; the destination is raised by its offset.
        /// </summary>
        protected override void OnSeriesComputed(CrossSectionSeries series)
        {
            IList<ProfileSample> samples = series.Samples;
            series.Visible = new bool[samples.Count];
            if (samples.Count == 0 || samples[0].Value == null)
            {
                return;
            }

            double eye = samples[0].Value.Value + (Options.SourceViewPoint?.Offset ?? Options.SourceOffSet);
            double destinationOffset = Options.DestinationViewPoint?.Offset ?? Options.DestinationOffSet;
            double steepest = double.NegativeInfinity;
            series.Visible[0] = true;
            for (int i = 1; i < samples.Count; i++)
            {
                if (samples[i].Value == null)
                {
                    continue;
                }

                double distance = samples[i].Distance - samples[0].Distance;
                double target = samples[i].Value.Value + (i == samples.Count - 1 ? destinationOffset : 0);
                series.Visible[i] = (target - eye) / distance >= steepest;
                steepest = Math.Max(steepest, (samples[i].Value.Value - eye) / distance);
            }
        }
    }
}
