/*
 * Pushes a temporary cursor onto either one WPF control or the whole screen, and pops it again on
 * Dispose. Every instance adds an entry to a shared static history list, and the first instance
 * for a control also saves that control's cursor from before any helper changed it. Dispose
 * removes its own entry and re-applies the newest remaining entry for the same target. If none is
 * left, a control gets its saved cursor back and the mouse override is cleared. Helpers should be
 * disposed in reverse order of creation, so the cursor shown always belongs to the innermost live
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using log4net;

namespace Tormera.Common.Gui
{
	public class CursorHelper : IDisposable
	{
		private readonly ILog _logger = LogManager.GetLogger(typeof(CursorHelper));

		/// <summary>
		/// This is tied to the Mouse since we don't have access to a control.  Use the other constructor
		/// if you have access to a control. The Wait cursor is used.
		/// </summary>
		public CursorHelper()
			: this((Control)null, Cursors.Wait)
		{
		}
		/// <param name="newCursor">new cursor</param>
		public CursorHelper(Cursor newCursor)
			: this((Control)null, newCursor)
		{
		}
		/// <param name="ctrl">Gui control to set the cursor</param>
		public CursorHelper(Control ctrl)
			: this(ctrl, Cursors.Wait)
		{
		}
		/// <param name="ctrl">Gui control to set the cursor</param>
		/// <param name="newCursor">New cursor</param>
		public CursorHelper(Control ctrl, Cursor newCursor)
		{
			_control = ctrl;
			// This single lock guards both static collections, because helpers may be created and
			// disposed on different threads.
			lock (CursorHistoryEntries)
			{
				_historyEntry = new CursorHistory(ctrl, newCursor);
				CursorHistoryEntries.Add(_historyEntry);
				// Only the first live helper for a control records the control's cursor, so nested
				// helpers never save a cursor that a helper itself applied.
				if (ctrl != null && !OriginalCursorForControl.ContainsKey(ctrl))
				{
					OriginalCursorForControl.Add(ctrl, ctrl.Cursor);
				}
			}
			// The cursor is applied after the lock is released, so the blocking Dispatcher.Invoke
			// never runs while the lock is held.
			SetCursorOnControlOrScreen(newCursor);
		}

		/// <summary>
		/// Entries are kept in creation order, and the last entry for a target is the cursor that
		/// target should show.
		/// </summary>
		private static readonly List<CursorHistory> CursorHistoryEntries = new List<CursorHistory>();
		private static readonly Dictionary<Control,Cursor> OriginalCursorForControl = new Dictionary<Control, Cursor>();
		private readonly CursorHistory _historyEntry;
		private readonly Control _control;

		private class CursorHistory
		{
			public CursorHistory(Control associatedControl, Cursor newCursor)
			{
				AssociatedControl = associatedControl;
				Cursor = newCursor;
			}

			public Control AssociatedControl { get; }
			public Cursor Cursor { get; }
		}

		private void SetCursorOnControlOrScreen(Cursor newCursor)
		{
			if (_control == null)
			{
				// Mouse.OverrideCursor is only changed on an STA thread; on any other thread the
				// call silently does nothing.
				if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
				{
					_logger.Debug("Changing Mouse.OverrideCursor from " + (Mouse.OverrideCursor?.ToString() ?? "[None]") + " to " + (newCursor?.ToString() ?? "[None]"));
					Mouse.OverrideCursor = newCursor;
				}
			}
			else
			{
				_control.Dispatcher.Invoke(new System.Action(() =>
				{
					_logger.Debug($"Changing cursor for {_control} from {_control.Cursor?.ToString() ?? "[None]"} to {newCursor?.ToString() ?? "[None]"}");
					_control.Cursor = newCursor;
				}));
			}
		}

		public void Dispose()
		{
			Cursor cursorToApply = null;
			lock (CursorHistoryEntries)
			{
				CursorHistoryEntries.Remove(_historyEntry);
				// Entries with a null control match each other, so all screen-wide helpers share
				// one stack. For example, with Wait then Arrow pushed and Wait disposed first,
				// Arrow is still the newest entry and stays applied.
				CursorHistory currentHistoryItem = CursorHistoryEntries.LastOrDefault(p => p.AssociatedControl == _historyEntry.AssociatedControl);
				if (_historyEntry.AssociatedControl == null)
				{
					// When no screen-wide entry remains, the value is null, and assigning null
					// clears Mouse.OverrideCursor.
					cursorToApply = currentHistoryItem?.Cursor;
				}
				else
				{
					if (currentHistoryItem != null)
						cursorToApply = currentHistoryItem.Cursor;
					else
					{
						// This is the last helper for the control, so its original cursor is
						// restored and forgotten, and a later helper records a fresh original.
						OriginalCursorForControl.TryGetValue(_historyEntry.AssociatedControl, out cursorToApply);
						OriginalCursorForControl.Remove(_historyEntry.AssociatedControl);
					}
				}
			}
			SetCursorOnControlOrScreen(cursorToApply);
			GC.SuppressFinalize(this);
		}

		~CursorHelper()
		{
			Dispose();
		}
	}
}
