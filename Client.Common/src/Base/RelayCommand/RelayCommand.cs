using System;
using System.Windows.Input;

namespace Client.Base.RelayCommand
{
    /// <summary>
    /// A command that runs the given action, with or without the command parameter. The
    /// can-execute method, when given, is asked again whenever WPF requeries its commands.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public RelayCommand(Action execute) : this(parameter => execute())
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute) : this(parameter => execute(), parameter => canExecute())
        {
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }

    /// <summary>
    /// A command whose parameter is a T (null stands for default(T)).
    /// </summary>
    public class RelayCommand<T> : RelayCommand
    {
        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
            : base(parameter => execute(Cast(parameter)), canExecute == null ? (Func<object, bool>)null : parameter => canExecute(Cast(parameter)))
        {
        }

        private static T Cast(object parameter)
        {
            return parameter == null ? default(T) : (T)parameter;
        }
    }
}
