/*
 * ICommand implementations that forward Execute and CanExecute to delegates supplied at
 * construction. A null canExecute delegate makes the command always executable, and
 * CanExecuteChanged fires only when a caller invokes RaiseCanExecuteChanged. The generic forms
 * cast the object parameter to T, so a parameter of another type throws InvalidCastException, and
 * a null parameter for a value-type T throws NullReferenceException. The async forms run their
 * work only through ExecuteAsync.
 */
using System;
using System.Windows.Input;


namespace Fabric.ViewModels
{
    public class RelayCommand<T> : ICommand
    {
        private readonly Func<T, bool> _canExecute;
        private readonly Action<T> _execute;

        public RelayCommand(Action<T> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            // The execute delegate is required, while canExecute may be null.
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter = null)
        {
            // For a reference-type T a null parameter passes through to the predicate as null.
            return _canExecute == null || _canExecute((T) parameter);
        }

        public void Execute(object parameter = null)
        {
            _execute((T) parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            // Handlers run synchronously on the thread that raises the event.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc />
    /// <summary>
    /// A command whose sole purpose is to 
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Func<bool> _canExecute;
        readonly Action _execute;

        /// <inheritdoc />
        /// <summary>
        /// Creates a new command that can always execute.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a new command.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <param name="canExecute">The execution status logic.</param>
        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // The parameter is ignored; only the parameterless predicate decides.
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter = null)
        {
            _execute();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RelayCommandAsync<T> : ICommand
    {
        private readonly Func<T, bool> _canExecute;
        private readonly Func<T, System.Threading.Tasks.Task> _execute;

        public RelayCommandAsync(Func<T, System.Threading.Tasks.Task> execute) : this(execute, null)
        {
        }

        public RelayCommandAsync(Func<T, System.Threading.Tasks.Task> execute, Func<T, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute((T) parameter);
        }

        public void Execute(object parameter = null)
        {
            // Synchronous execution is refused, because ICommand.Execute cannot return the task;
            // callers use ExecuteAsync and await it.
            throw new NotSupportedException();
        }

        public async System.Threading.Tasks.Task ExecuteAsync(object parameter = null)
        {
            // Exceptions from the delegate's task surface to whoever awaits this method.
            await _execute((T) parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Parameterless async variant: the object parameter is discarded before the wrapped delegates
    /// are called. Leaving out canExecute supplies a predicate that always returns true.
    /// </summary>
    public class RelayCommandAsync : RelayCommandAsync<object>
    {
        public RelayCommandAsync(Func<System.Threading.Tasks.Task> execute)
            : this(execute, () => true)
        {
        }

        public RelayCommandAsync(Func<System.Threading.Tasks.Task> execute, Func<bool> canExecute)
            : base(
                param => execute(),
                param => canExecute())
        {
        }
    }
}
