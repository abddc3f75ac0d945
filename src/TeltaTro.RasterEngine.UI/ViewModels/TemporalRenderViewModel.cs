using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Common.Commands;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The view model of the Temporal Analysis window: animates the open rasters one after another,
    /// showing the current one in the host's "TemporalEventTime" status-bar label.
    /// </summary>
    public class TemporalRenderViewModel : ViewModelBase
    {
        private static readonly TimeSpan FrameInterval = TimeSpan.FromSeconds(1);
        private readonly object _sync = new object();
        private Timer _animation;
        private string[] _frames = new string[0];
        private int _frameIndex = -1;
        private string _currentFrame;

        /// <summary>
        /// The raster the animation shows now.
        /// </summary>
        public string CurrentFrame
        {
            get { return _currentFrame; }
            private set { SetProperty(ref _currentFrame, value); }
        }

        /// <summary>
        /// Starts the animation.
        /// </summary>
        public ICommand PlayCommand
        {
            get { return new RelayCommand(_ => StartAnimation(FrameInterval)); }
        }

        /// <summary>
        /// Shows the open rasters the engine can read in turn, one each interval, until <see cref="StopAnimation"/>;
        /// each frame is shown on the thread that started the animation (the UI thread).
        /// </summary>
        public void StartAnimation(TimeSpan interval)
        {
            lock (_sync)
            {
                // The lock is re-entrant, so stopping here is allowed, and only one timer ever
                // runs at a time.
                StopAnimation();
                _frames = RasterItems.Where(x => x.RasterItemSupported).Select(x => x.RasterItemFullName).ToArray();
                // With no frames no timer is started; ShowNextFrame would otherwise take the index
                // modulo zero.
                if (_frames.Length > 0)
                {
                    // Off the UI thread there is no current context, and a plain
                    // SynchronizationContext posts frames to the thread pool.
                    SynchronizationContext uiContext = SynchronizationContext.Current ?? new SynchronizationContext();
                    // A due time of zero shows the first frame at once; the timer fires on the
                    // thread pool and posts each frame to the captured context.
                    _animation = new Timer(_ => uiContext.Post(state => ShowNextFrame(), null), null, TimeSpan.Zero, interval);
                }
            }
        }

        /// <summary>
        /// Stops the running animation, if any.
        /// </summary>
        public void StopAnimation()
        {
            lock (_sync)
            {
                _animation?.Dispose();
                _animation = null;
            }
        }

        private void ShowNextFrame()
        {
            lock (_sync)
            {
                // A frame posted before StopAnimation can still arrive afterwards; it is dropped
                // here.
                if (_animation == null)
                {
                    return;
                }

                // With 3 frames the index runs 0, 1, 2, 0. It is not reset on restart, so a new
                // animation goes on from the last index.
                _frameIndex = (_frameIndex + 1) % _frames.Length;
                CurrentFrame = _frames[_frameIndex];
                MiApplication.MiApp.StatusBar.Controls["TemporalEventTime"].Caption = CurrentFrame;
            }
        }
    }
}
