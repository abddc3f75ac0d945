// Stand-in for the raster engine (TeltaTro.RasterEngine); not the real engine. See README.md.
using System;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine
{
    /// <summary>
    /// A raster operation that the host's task manager runs.
    /// </summary>
    public class RasterOperationTracker : IBackgroundTaskTracker
    {
        private readonly Action<RasterOperationTracker> _operation;

        /// <summary>
        /// Names the operation and the work it does.
        /// </summary>
        public RasterOperationTracker(string name, Action<RasterOperationTracker> operation)
        {
            Name = name;
            _operation = operation;
        }

        /// <summary>
        /// The name of the operation.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// True once the operation has run.
        /// </summary>
        public bool IsCompleted { get; private set; }

        /// <summary>
        /// Runs the operation once.
        /// </summary>
        public void Run()
        {
            if (IsCompleted)
            {
                return;
            }
            _operation(this);
            IsCompleted = true;
        }
    }
}
