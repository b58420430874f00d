/*
 * Fills a status message collection for design-time previews. It adds one message without a level,
 * one for each of the 18 listed log4net levels and one for each of the 6 listed
 * Microsoft.Extensions.Logging levels, 25 messages in all.
 */
using System.Linq;
using log4net.Core;
using Microsoft.Extensions.Logging;
using Tormera.Common.WPF.ViewModel;

namespace Tormera.Common.WPF.Views.DesignInstance
{
	public class StatusMessageCollectionDesignInstance : StatusMessageCollection
	{
		public StatusMessageCollectionDesignInstance()
		{
			AddMessage("Message with no log level.");
			var legacyLevels = new Level[]
			{
				Level.Alert,
				Level.All,
				Level.Critical,
				Level.Debug,
				Level.Emergency,
				Level.Error,
				Level.Fatal,
				Level.Fine,
				Level.Finer,
				Level.Finest,
				Level.Info,
				Level.Log4Net_Debug,
				Level.Notice,
				Level.Off,
				Level.Severe,
				Level.Trace,
				Level.Verbose,
				Level.Warn,
			};
			foreach (var level in legacyLevels)
			{
				AddMessage($"Message for legacy level {level} ({level.Name})", level);
			}
			// LogLevel.None is not in this list, so it gets no sample message.
			var logLevels = new LogLevel[]
			{
				LogLevel.Critical,
				LogLevel.Debug,
				LogLevel.Error,
				LogLevel.Information,
				LogLevel.Trace,
				LogLevel.Warning,
			};
			foreach (var level in logLevels)
			{
				AddMessage($"Message for level {level}", level);
			}
		}
	}
}
