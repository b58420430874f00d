/*
 * Raises Changed with setting details; DictionaryWithNotification subscribes to it on stored
 * values.
 */
using System;

namespace Tormera.Common
{
	public interface IRaisesChanged
	{
        event EventHandler<SettingChangeEventArgs> Changed;
    }
}
