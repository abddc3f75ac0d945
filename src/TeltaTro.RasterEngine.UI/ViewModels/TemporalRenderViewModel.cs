using System;
using System.Linq;
using System.Threading;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The view model of the Temporal Analysis window: animates the open rasters one after another.
    /// </summary>
    public class TemporalRenderViewModel : ViewModelBase
    {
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
        /// Shows the open rasters in turn, one each interval, until <see cref="StopAnimation"/>.
        /// </summary>
        public void StartAnimation(TimeSpan interval)
        {
            StopAnimation();
            _frames = RasterItems.Select(x => x.RasterItemFullName).ToArray();
            if (_frames.Length > 0)
            {
                _animation = new Timer(_ => ShowNextFrame(), null, TimeSpan.Zero, interval);
            }
        }

        /// <summary>
        /// Stops the running animation, if any.
        /// </summary>
        public void StopAnimation()
        {
            Interlocked.Exchange(ref _animation, null)?.Dispose();
        }

        private void ShowNextFrame()
        {
            string[] frames = _frames;
            _frameIndex = (_frameIndex + 1) % frames.Length;
            CurrentFrame = frames[_frameIndex];
        }
    }
}
