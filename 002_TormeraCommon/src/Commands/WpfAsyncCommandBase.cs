/*
 * Base for WPF commands whose work is asynchronous, tracking how many executions are in flight
 * with an interlocked counter. While the counter is above zero CanExecute is false unless
 * AllowMultipleExecution is set, and WPF is asked to requery when the counter leaves or returns to
 * zero. ICommand calls cast the object parameter to T and route to the typed methods. Execute
 * starts the work on a pool thread without waiting, while ExecuteAsync can be awaited.
 * WaitForExecutionToComplete polls the counter for callers that must block until work ends.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using log4net;
using Tormera.Common.Registration;

namespace Tormera.Common.Commands
{
    public abstract class WpfAsyncCommandBase<T> : IWpfAsyncCommand<T>, ICommand
    {
        /// <summary>
        /// Count of executions in progress, changed only through Interlocked in the Register
        /// methods.
        /// </summary>
        private int _currentlyExecuting;
        private readonly ILog _logger;

        protected abstract Task InternalExecuteAsync(T parameter);
 
        protected WpfAsyncCommandBase()
        {
            _logger = GetType().Log();
        }

        /// <summary>
        /// Type of the last parameter that failed to cast, used to log each run of failures once.
        /// </summary>
        private Type lastProblemParameterType;

        bool ICommand.CanExecute(object parameter)
        {
            try
            {
                return CanExecute((T) parameter);
            }
            catch(InvalidCastException ex)
            {
                var parameterType = parameter?.GetType();
                // Purposely avoid repeating the same error
                if(lastProblemParameterType == parameterType)
                {
                    // Same type as the last failure: report disabled without logging again. Only
                    // the latest type is remembered, so alternating types log each time.
                    return false;
                }

                lastProblemParameterType = parameterType;
                _logger.Error(
                    "Cannot cast parameter ({0}) to {1}.".FormatWith(
                        parameter == null ? "[null]" : parameterType.Name, typeof(T).Name), ex);
                return false;
            }
            catch(Exception ex)
            {
                _logger.Error("Unexpected exception in command", ex);
                throw;
            }
        }

        public bool CanExecute(T parameter)
        {
            // Example: with one execution running and AllowMultipleExecution false, can starts
            // false and stays false whatever CanExecuteInternal returns.
            bool can = AllowMultipleExecution || _currentlyExecuting == 0;
            try
            {
                can &= CanExecuteInternal(parameter);
            }
            catch(Exception ex)
            {
                _logger.Error("Unhandled exception in call to CanExecuteInternal. CanExecute is assumed to be false.", ex);
                // A throwing override disables the command instead of breaking WPF's requery.
                can = false;
            }
            return can;
        }

        public void Execute(T parameter)
        {
            RegisterExecutionStarted();
            // The counter goes up here and again inside ExecuteAsync, so one Execute briefly
            // counts 2; both finally blocks bring it back to 0.
            Task.Run(async () =>
            {
                try
                {
                    await ExecuteAsync(parameter);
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
            });
        }

        protected virtual bool CanExecuteInternal(T parameter)
        {
            // Default rule: a null parameter disables the command.
            return parameter != null;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        void ICommand.Execute(object parameter)
        {
            try
            {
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

        public async Task ExecuteAsync(T parameter)
        {
            RegisterExecutionStarted();

            try
            {
                await InternalExecuteAsync(parameter);
            }
            catch(Exception ex)
            {
                _logger.Error("Unexpected exception in command ExecuteAsync.", ex);
                throw;
            }
            finally
            {
                RegisterExecutionCompleted();
            }
        }

        public bool AllowMultipleExecution { get; set; }
        public bool CurrentlyExecuting => _currentlyExecuting > 0;

        // Helper methods
        public void RegisterExecutionStarted()
        {
            int currentlyExecuting = Interlocked.Increment(ref _currentlyExecuting);
            if(SpecialLogging.Current.ShowExecutionRegistration)
            {
                _logger.Debug($"Execution starting. Count: {currentlyExecuting}");
            }
            // Only the step from 0 to 1 changes the default CanExecute result, so only that step
            // triggers a requery.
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
            // TimeSpan.MaxValue means wait without a deadline; adding it to the current time would
            // overflow DateTime.
            if(maximumWaitTime < TimeSpan.MaxValue)
            {
                DateTime end = DateTime.UtcNow.Add(maximumWaitTime);
                // Polls every 100 ms and blocks the caller; the default 10 seconds allows about
                // 100 checks.
                while(CurrentlyExecuting && DateTime.UtcNow < end)
                    Task.Delay(100).Wait();
            }
            else
            {
                while(CurrentlyExecuting)
                    Task.Delay(100).Wait();

            }
            
            // True when no execution is running at the end, even if the wait timed out just as the
            // work finished.
            return !CurrentlyExecuting;
        }
    }

    public abstract class WpfAsyncCommandBase : WpfAsyncCommandBase<object>
    {
        /// <summary>
        /// The untyped variant is enabled for any parameter, null included.
        /// </summary>
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }
    }
}
