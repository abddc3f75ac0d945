using System;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The view of the multi-file gridding inputs as its view model sees it: an action the view runs to show its content.
    /// </summary>
    public class MultiFileGriddingInputViewHost
    {
        private readonly Action _viewAction;

        /// <summary>
        /// Keeps the view's action.
        /// </summary>
        public MultiFileGriddingInputViewHost(Action viewAction)
        {
            _viewAction = viewAction;
        }

        /// <summary>
        /// Runs the view's action.
        /// </summary>
        public void CallActionInView()
        {
            _viewAction();
        }
    }
}
