/*
 * Lets view models build commands from their own namespace; each constructor passes its arguments
 * to the base command unchanged.
 */
using System;

namespace Client.Common.ViewModel
{
    /// <summary>
    /// The view models' name for Client.Base.RelayCommand.RelayCommand.
    /// </summary>
    public class RelayCommand : Client.Base.RelayCommand.RelayCommand
    {
        public RelayCommand(Action execute) : base(execute)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute) : base(execute, canExecute)
        {
        }

        /// <summary>
        /// A null execute throws ArgumentNullException; a null canExecute lets the command always
        /// run.
        /// </summary>
        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null) : base(execute, canExecute)
        {
        }
    }

    /// <summary>
    /// The view models' name for Client.Base.RelayCommand.RelayCommand&lt;T&gt;.
    /// </summary>
    public class RelayCommand<T> : Client.Base.RelayCommand.RelayCommand<T>
    {
        /// <summary>
        /// A null parameter reaches execute as default(T); any other must cast to T or throws.
        /// </summary>
        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null) : base(execute, canExecute)
        {
        }
    }
}
