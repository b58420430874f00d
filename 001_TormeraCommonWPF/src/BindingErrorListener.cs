/*
 * Routes WPF data-binding errors to a callback by adding itself to the shared binding trace source
 * and raising that source's level to Error.
 */
using System;
using System.Diagnostics;

namespace Tormera.Common.WPF
{
	public class BindingErrorListener : TraceListener
	{
		private readonly Action<string> _errorHandler;

		public BindingErrorListener(Action<string> errorHandler)
		{
			_errorHandler = errorHandler;
			var ts = PresentationTraceSources.DataBindingSource;
			ts.Listeners.Add(this);
			ts.Switch.Level = SourceLevels.Error;
		}

		public override void WriteLine(string message)
		{
			_errorHandler?.Invoke(message);
		}

		/// <summary>
		/// Text passed to Write is dropped, so only whole lines reach the handler.
		/// </summary>
		public override void Write(string message)
		{
		}
	}
}
