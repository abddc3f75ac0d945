// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System;
using System.Windows.Input;

namespace TeltaTro.Types
{
    /// <summary>
    /// Hands the add-in's commands to the host.
    /// </summary>
    public static class CommandAdapters
    {
        /// <summary>
        /// The host's form of a command.
        /// </summary>
        public static ICommandContract ViewToContractAdapter(ICommand command)
        {
            return command == null ? null : new CommandContract(command);
        }

        private class CommandContract : ICommandContract
        {
            private readonly ICommand _command;

            public CommandContract(ICommand command)
            {
                _command = command;
            }

            public event EventHandler CanExecuteChanged
            {
                add { _command.CanExecuteChanged += value; }
                remove { _command.CanExecuteChanged -= value; }
            }

            public bool CanExecute(object parameter)
            {
                return _command.CanExecute(parameter);
            }

            public void Execute(object parameter)
            {
                _command.Execute(parameter);
            }
        }
    }
}
