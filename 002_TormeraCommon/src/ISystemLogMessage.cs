/*
 * Translatable system log entry: key, machine, source, level, logged time, message id, parameters
 * and supported operation flags, all settable.
 */
using System;

namespace Tormera.Common
{
	public interface ISystemLogMessage : ITranslatableMessage
	{
		int Key { get; set; }
		string Machine { get; set; }
		string Source { get; set; }
		StatusLevel Level { get; set; }
		DateTime LoggedAt { get; set; }
		string MessageId { get; set; }
		string Parameters { get; set; }
        SupportedMessageOperationFlags MessageFlags { get; set; }
    }
}
