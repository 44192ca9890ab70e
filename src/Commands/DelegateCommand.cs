using System;
using System.Windows.Input;

namespace GovDataVisApp.Commands
{
    /// <summary>
    /// A command that hands its parameter to the method it was made with; it can always run.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;

        public DelegateCommand(Action<object> execute)
        {
            _execute = execute;
        }

        // Never raised, since CanExecute never changes.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
