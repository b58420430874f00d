/*
 * Untyped ICommand calls are cast to T and routed to the typed CanExecute and Execute. Execute
 * brackets ExecuteInternal with an interlocked counter, and
 * WpfHelper.TriggerInvalidateRequerySuggestedOnUiThread is called only when the counter goes from
 * 0 to 1 or from 1 to 0. CanExecute combines the null rule, that counter and CanExecuteInternal.
 * WaitForExecutionToComplete polls the same counter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using log4net;
using Tormera.Common.Registration;

namespace Tormera.Common.Commands
{
    /// <summary>
    /// Synchronous twin of WpfAsyncCommandBase: Execute runs ExecuteInternal on the caller's thread.
    /// Counts running executions and, unless AllowMultipleExecution is set, reports itself disabled
    /// while any are running.
    /// </summary>
    public abstract class WpfCommandBase<T> : IWpfCommand<T>, ICommand
    {
        private int _currentlyExecuting;
        private readonly ILog _logger;
        /// <summary>
        /// Holds the parameter type of the last failed cast, so repeated queries with that type are
        /// not logged again.
        /// </summary>
        private Type lastProblemParameterType;

        protected abstract void ExecuteInternal(T parameter);

        protected WpfCommandBase()
        {
            _logger = GetType().Log();
        }

        /// <summary>
        /// When false (the default), a null parameter makes the command unavailable.
        /// </summary>
        public bool AllowNullParameter { get; protected set; }

        public bool AllowMultipleExecution { get; set; }
        public bool CurrentlyExecuting => _currentlyExecuting > 0;

        bool ICommand.CanExecute(object parameter)
        {
            try
            {
                return CanExecute((T) parameter);
            }
            catch(InvalidCastException ex)
            {
                var parameterType = parameter?.GetType();
                // For example, a string parameter failing twice is logged once, while alternating
                // string and int parameters are logged every time.
                if(lastProblemParameterType == parameterType)
                {
                    return false;
                }

                lastProblemParameterType = parameterType;
                _logger.Error(
                    "Cannot cast parameter ({0}) to {1}.".FormatWith(
                        parameter == null ? "[null]" : parameterType.Name, typeof(T).Name), ex);
                return false;
            }
        }

        public bool CanExecute(T parameter)
        {
            if(parameter == null && !AllowNullParameter)
            {
                return false;
            }
            // With one execution running and AllowMultipleExecution false, this is false.
            bool can = AllowMultipleExecution || _currentlyExecuting == 0;
            try
            {
                // The &= operator does not short-circuit, so CanExecuteInternal still runs when
                // can is already false, and its result can only narrow availability.
                can &= CanExecuteInternal(parameter);
            }
            catch(Exception ex)
            {
                _logger.Error("Unhandled exception in call to CanExecuteInternal. CanExecute is assumed to be false.", ex);
                can = false;
            }
            return can;
        }

        void ICommand.Execute(object parameter)
        {
            try
            {
                // Unlike CanExecute, a bad cast here is logged and rethrown to the caller.
                var strongType = (T)parameter;
                Execute(strongType);
            }
            catch(InvalidCastException ex)
            {
                _logger.Error(
                    "Cannot cast parameter ({0}) to {1}.".FormatWith(parameter?.GetType().Name ?? "[null]",
                        typeof(T).Name), ex);
                throw;
            }
        }

        public void Execute(T parameter)
        {
            // The counter is incremented before the work and decremented in finally, so a throwing
            // ExecuteInternal still leaves the count balanced.
            RegisterExecutionStarted();
            try
            {
                ExecuteInternal(parameter);
            }
            catch(Exception ex)
            {
                _logger.Error("Unexpected exception in command Execute.", ex);
                throw;
            }
            finally
            {
                RegisterExecutionCompleted();
            }
        }

        protected virtual bool CanExecuteInternal(T parameter)
        {
            // With AllowNullParameter true, this default still rejects null, so a derived class
            // must override it to accept null.
            return parameter != null;
        }

        /// <summary>
        /// The command has no event of its own: handlers go to CommandManager.RequerySuggested,
        /// which the requery triggered on counter edges raises.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void RegisterExecutionStarted()
        {
            int currentlyExecuting = Interlocked.Increment(ref _currentlyExecuting);
            if(SpecialLogging.Current.ShowExecutionRegistration)
            {
                _logger.Debug($"Execution starting. Count: {currentlyExecuting}");
            }
            // Only the first concurrent start triggers a requery; going from 1 to 2 leaves
            // availability unchanged.
            if(currentlyExecuting == 1)
            {
                WpfHelper.TriggerInvalidateRequerySuggestedOnUiThread();
            }
        }

        public void RegisterExecutionCompleted()
        {
            int currentlyExecuting = Interlocked.Decrement(ref _currentlyExecuting);
            if(SpecialLogging.Current.ShowExecutionRegistration)
            {
                _logger.Debug($"Execution complete. Count: {currentlyExecuting}");
            }
            if(currentlyExecuting == 0)
            {
                WpfHelper.TriggerInvalidateRequerySuggestedOnUiThread();
            }
            // The decrement has already happened, so an unmatched call leaves the counter negative
            // before this throws.
            if(_currentlyExecuting < 0)
            {
                throw new InvalidOperationException("RegisterExecutionCompleted called without previous call to RegisterExecutionStarted");
            }
        }

        public bool WaitForExecutionToComplete(int timeoutInSeconds = 10)
        {
            return WaitForExecutionToComplete(TimeSpan.FromSeconds(timeoutInSeconds));
        }

        public bool WaitForExecutionToComplete(TimeSpan maximumWaitTime)
        {
            // TimeSpan.MaxValue means wait without limit; adding it to UtcNow would throw an
            // out-of-range error.
            if(maximumWaitTime < TimeSpan.MaxValue)
            {
                DateTime end = DateTime.UtcNow.Add(maximumWaitTime);
                // Blocks the calling thread in 100 ms steps, for example up to 10 seconds with the
                // default overload.
                while(CurrentlyExecuting && DateTime.UtcNow < end)
                    Task.Delay(100).Wait();
            }
            else
            {
                while(CurrentlyExecuting)
                    Task.Delay(100).Wait();
            }
            // The counter is read again here, so an execution that ends right at the deadline
            // still returns true.
            return !CurrentlyExecuting;
        }
    }
}
