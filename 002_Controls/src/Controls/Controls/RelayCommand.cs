/*
 * Wraps delegates as a WPF ICommand. A command built without a CanExecute delegate is always
 * enabled, and CanExecuteChanged fires only when SignalCanExecuteChanged is called.
 */
using System;
using System.Windows.Input;

namespace Controls
{
    public class RelayCommand : ICommand
    {
        private Action<object> _executeMethod;
        private Func<object, bool> _canexecuteMethod;

        public RelayCommand(Action<object> executeMethod, Func<object, bool> canexecuteMethod)
        {
            _executeMethod = executeMethod;
            _canexecuteMethod = canexecuteMethod;
        }

        public RelayCommand(Action<object> executeMethod)
        {
            _executeMethod = executeMethod;
        }

        public bool CanExecute(object? parameter)
        {
            // The one-argument constructor leaves this null, which means the command is always
            // enabled.
            if (_canexecuteMethod == null)
                return true;

            return _canexecuteMethod.Invoke(parameter);
        }

        public event EventHandler? CanExecuteChanged;

        public void Execute(object? parameter)
        {
            _executeMethod.Invoke(parameter);
        }

        public void SignalCanExecuteChanged()
        {
            // WPF re-queries CanExecute when this event is raised.
            CanExecuteChanged?.Invoke(this, new EventArgs());
        }
    }
}
