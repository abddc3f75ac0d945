using System;
using System.Windows.Input;

namespace TeltaTro.RasterEngine.UI.Common.Commands
{
    /// <summary>
    /// A command that runs the given action.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;

        /// <summary>
        /// Creates a command that runs the action with the command parameter.
        /// </summary>
        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// The command can always run, so this is never raised.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// The command can always run.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Runs the action.
        /// </summary>
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
