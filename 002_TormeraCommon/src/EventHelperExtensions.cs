using System;
using System.Diagnostics;

namespace Tormera.Common
{
    /// <summary>
    ///     Extension methods to assist with raising events.
    /// </summary>
    public static class EventHelperExtensions
    {
        /// <summary>
        /// As extension methods these can be called on a null event field, since the helper returns
        /// early for null.
        /// </summary>
        [DebuggerHidden]
        public static void Raise(this EventHandler handler, object sender,
                                 EventArgs args = null, bool propagateExceptions = true)
        {
            //// Keeping messages in the helper.
            EventHelper.Raise(handler, sender, args, propagateExceptions);
        }

        [DebuggerHidden]
        public static void Raise<T>(this EventHandler<T> handler, object sender,
                                    T args, bool propagateExceptions = true) where T : EventArgs
        {
            //// Keeping messages in the helper.
            EventHelper.Raise(handler, sender, args, propagateExceptions);
        }
    }
}
