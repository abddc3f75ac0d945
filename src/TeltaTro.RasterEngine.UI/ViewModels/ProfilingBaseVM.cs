using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using TeltaTro.RasterEngine.IO;
using TeltaTro.RasterEngine.OM;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// A profile window: one series of cell values per raster layer and line, read through the raster engine.
    /// </summary>
    public class ProfilingBaseVM : ViewModelBase
    {
        private readonly Action<ProfilingBaseVM, Point?> _showMarkerOnMap;
        private readonly Action<ProfilingBaseVM> _changeMarkerStyle;
        private readonly Action _callSelChangeHandler;
        private bool _showPlanOutput;
        private bool _displayLockProfileButton;
        private bool _isProfileLocked;
        private CrossSectionSeries _selectedSeries;
        private ProfileSample _selectedSample;

        /// <summary>
        /// Creates the view model with what shows the marker, styles it and announces the map selection again.
        /// </summary>
        public ProfilingBaseVM(Action<ProfilingBaseVM, Point?> showMarkerOnMap, Action<ProfilingBaseVM> changeMarkerStyle, Action callSelChangeHandler, bool lineOfSightApplicable)
        {
            _showMarkerOnMap = showMarkerOnMap;
            _changeMarkerStyle = changeMarkerStyle;
            _callSelChangeHandler = callSelChangeHandler;
            LineOfSightApplicable = lineOfSightApplicable;
        }

        /// <summary>
        /// The marker and sight-line options.
        /// </summary>
        public ProfilingOptions Options { get; set; } = new ProfilingOptions();

        /// <summary>
        /// Whether the profile is a line of sight (needs a two-point line).
        /// </summary>
        public bool LineOfSightApplicable { get; }

        /// <summary>
        /// Whether the visible and hidden parts of a sight line are to be drawn on the map.
        /// </summary>
        public bool ShowPlanOutput
        {
            get { return _showPlanOutput; }
            set { SetProperty(ref _showPlanOutput, value); }
        }

        /// <summary>
        /// Whether the window offers the button that locks the profile.
        /// </summary>
        public bool DisplayLockProfileButton
        {
            get { return _displayLockProfileButton; }
            set { SetProperty(ref _displayLockProfileButton, value); }
        }

        /// <summary>
        /// While locked the series stay as they are; unlocking takes the map selection again.
        /// </summary>
        public bool IsProfileLocked
        {
            get { return _isProfileLocked; }
            set
            {
                if (SetProperty(ref _isProfileLocked, value) && !value)
                {
                    ClearCrossSectionSeries();
                    _callSelChangeHandler?.Invoke();
                }
            }
        }

        /// <summary>
        /// The series shown.
        /// </summary>
        public ObservableCollection<CrossSectionSeries> Series { get; } = new ObservableCollection<CrossSectionSeries>();

        /// <summary>
        /// The series whose samples are listed.
        /// </summary>
        public CrossSectionSeries SelectedSeries
        {
            get { return _selectedSeries; }
            set { SetProperty(ref _selectedSeries, value); }
        }

        /// <summary>
        /// The sample the user points at; the marker shows it on the map.
        /// </summary>
        public ProfileSample SelectedSample
        {
            get { return _selectedSample; }
            set
            {
                SetProperty(ref _selectedSample, value);
                _changeMarkerStyle?.Invoke(this);
                _showMarkerOnMap?.Invoke(this, value == null ? (Point?)null : new Point(value.X, value.Y));
            }
        }

        /// <summary>
        /// Adds (or replaces) the series of the layer along the line; a polygon's ring is closed when asked.
        /// The last four values are chart styling the view does not use.
        /// </summary>
        public void AddCrossSectionSeries(List<Point> points, string layerName, int selectedObjIndex, bool addPolygonSeries = true,
            object seriesStyle = null, int lineWidth = 0, int lineStyle = 0, int zOrder = 0)
        {
            Put(points, layerName, selectedObjIndex, addPolygonSeries, x => x.LayerName == layerName && x.Points.SequenceEqual(points));
        }

        /// <summary>
        /// Replaces the series of the layer for the object of that index (adds it when missing).
        /// </summary>
        public void UpdateCrossSectionSeries(List<Point> points, string layerName, int selectedObjIndex)
        {
            Put(points, layerName, selectedObjIndex, false, x => x.LayerName == layerName && x.ObjectIndex == selectedObjIndex);
        }

        /// <summary>
        /// Removes the series along the line.
        /// </summary>
        public void RemoveCrossSectionSeries(List<Point> points)
        {
            if (IsProfileLocked)
            {
                return;
            }

            foreach (CrossSectionSeries series in Series.Where(x => x.Points.SequenceEqual(points)).ToList())
            {
                Series.Remove(series);
            }

            UpdateSeriesSelection();
        }

        /// <summary>
        /// Removes all series and the marker.
        /// </summary>
        public void ClearCrossSectionSeries()
        {
            if (IsProfileLocked)
            {
                return;
            }

            Series.Clear();
            SelectedSeries = null;
            SelectedSample = null;
        }

        /// <summary>
        /// Keeps the selected series one of the series (the first when it is gone).
        /// </summary>
        public void UpdateSeriesSelection()
        {
            if (!Series.Contains(SelectedSeries))
            {
                SelectedSeries = Series.FirstOrDefault();
            }
        }

        /// <summary>
        /// Called for each new series before it is shown.
        /// </summary>
        protected virtual void OnSeriesComputed(CrossSectionSeries series)
        {
        }

        private void Put(List<Point> points, string layerName, int index, bool closeRing, Func<CrossSectionSeries, bool> sameSeries)
        {
            string file = MiUtility.Instance.TableList.FirstOrDefault(x => x.TableAlias == layerName)?.ImageFileName;
            if (IsProfileLocked || !Raster.IsSupported(file))
            {
                return;
            }

            List<Point> line = closeRing && points.Count > 2 && points[0] != points[points.Count - 1] ? points.Concat(new[] { points[0] }).ToList() : points;
            var series = new CrossSectionSeries(layerName, index, points, Raster.Open(file).GetValuesAlongLine(line));
            OnSeriesComputed(series);
            CrossSectionSeries old = Series.FirstOrDefault(sameSeries);
            if (old == null)
            {
                Series.Add(series);
            }
            else
            {
                Series[Series.IndexOf(old)] = series;
                if (SelectedSeries == old)
                {
                    SelectedSeries = series;
                }
            }

            UpdateSeriesSelection();
        }
    }
}
