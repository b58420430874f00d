/*
 * Runs delegates on the WPF application's dispatcher thread when an Application with a dispatcher
 * exists, otherwise directly on the calling thread. All three methods log any exception from the
 * delegate or dispatcher as an error and rethrow it unchanged, so callers still see the failure.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Common.Logging;

namespace Tormera.Common.WPF
{
	public static class ApplicationThreadHelper
	{
		public static void Invoke(Action action)
		{
			try
			{
				var dispatcher = Application.Current?.Dispatcher;
				if (dispatcher != null)
				{
					dispatcher.Invoke(action);
				}
				else
				{
					action();
				}
			}
			catch (Exception e)
			{
				typeof(ApplicationThreadHelper).Log().Error("Exception in invoked action.", e);
				throw;
			}
		}

		public static async Task InvokeAsync(Action action)
		{
			try
			{
				var dispatcher = Application.Current?.Dispatcher;
				if (dispatcher != null)
				{
					await dispatcher.InvokeAsync(action);
				}
				else
				{
					// Without a dispatcher the action runs synchronously, so the task is already
					// complete when returned.
					action();
				}
			}
			catch (Exception e)
			{
				typeof(ApplicationThreadHelper).Log().Error("Exception in invoked action.", e);
				throw;
			}
		}

		public static async Task<TResult> InvokeAsync<TResult>(Func<TResult> action)
		{
			try
			{
				var dispatcher = Application.Current?.Dispatcher;
				if (dispatcher != null)
				{
					return await dispatcher.InvokeAsync(action);
				}
				else
				{
					return action();
				}
			}
			catch (Exception e)
			{
				typeof(ApplicationThreadHelper).Log().Error("Exception in invoked action.", e);
				throw;
			}
		}
	}
}
