/*
 * Mirrors an ObservableCollection of DateRange values into the DisabledDates of an Infragistics
 * XamCalendar. Setting the attached property copies the ranges into the calendar and subscribes to
 * the collection's CollectionChanged. A static dictionary maps each collection back to its
 * calendar, which lets the single shared handler find its target. On a change, the handler updates
 * DisabledDates on the calendar's dispatcher and then reapplies the day style so the days are
 * drawn again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Infragistics;
using Infragistics.Controls.Editors;
using Infragistics.Controls.Editors.Primitives;
using log4net;

namespace Tormera.Common.WPF.Behaviors
{
    public class CalendarDisabledDates
    {       
		public static readonly DependencyProperty DisabledDatesProperty =
			DependencyProperty.RegisterAttached("DisabledDates", typeof(ObservableCollection<DateRange>), typeof(CalendarDisabledDates),
			new PropertyMetadata(null, DisabledDatesChanged));

		public static void SetDisabledDates(DependencyObject d, ObservableCollection<DateRange> value)
        {
            d.SetValue(DisabledDatesProperty, value);
        }

        public static ObservableCollection<DateRange> GetDisabledDates(DependencyObject d)
        {
			return (ObservableCollection<DateRange>)d.GetValue(DisabledDatesProperty);
        }

		#region NotifyPropertyChangedWrapper

		//very wonky - resigned to wean this data info from xamcalendars dependency property
		private static readonly ILog Logger = LogManager.GetLogger(typeof(CalendarDisabledDates));
		/// <summary>
		/// Keyed by collection instance, so a collection bound to two calendars maps only to the
		/// calendar that was set last. An entry is removed when a calendar's property moves off its
		/// collection.
		/// </summary>
		internal static readonly Dictionary<ObservableCollection<DateRange>, XamCalendar> disabledDateCalendarLookup = new Dictionary<ObservableCollection<DateRange>, XamCalendar>();
        private static void DisabledDatesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var calendar = sender as XamCalendar;

            if (calendar != null)
            {
				var newDateRange = e.NewValue as ObservableCollection<DateRange>;
				var oldDateRange = e.OldValue as ObservableCollection<DateRange>;

				// A new collection is copied and observed, and an old one is released, so swapping
				// one collection for another does both.
				if (newDateRange != null)
				{
					disabledDateCalendarLookup[newDateRange] = calendar;
					// The calendar's existing ranges are cleared and each range is recreated from
					// its Start and End, so the calendar starts out matching the collection
					// exactly.
					calendar.DisabledDates.Clear();
					newDateRange.ToList().ForEach(x => calendar.DisabledDates.Add(new DateRange(x.Start, x.End)));
					newDateRange.CollectionChanged += DisabledDates_CollectionChanged;
				}
				if (oldDateRange != null)
				{
					disabledDateCalendarLookup.Remove(oldDateRange);
					oldDateRange.CollectionChanged -= DisabledDates_CollectionChanged;
				}
			}
        }

        static void DisabledDates_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                var disabledDates = sender as ObservableCollection<DateRange>;
                if (disabledDates != null)
                {
					// The indexer throws for a collection that is not in the lookup, and the catch
					// below logs that exception and rethrows it.
					XamCalendar calendar = disabledDateCalendarLookup[disabledDates];
                    if (calendar != null)
                    {
                        // Invoke runs synchronously on the calendar's thread, so a change raised
                        // on a worker thread is applied there and the raiser waits until the
                        // update finishes.
                        calendar.Dispatcher.Invoke((Action)(() =>
                        {
							CalendarDateRangeCollection collection = calendar.DisabledDates;
							if (collection != null)
							{
								switch (e.Action)
								{
									// Add, Remove, Replace and Move reload every range from the
									// collection; Reset clears them.
									case NotifyCollectionChangedAction.Add:
									case NotifyCollectionChangedAction.Remove:
									case NotifyCollectionChangedAction.Replace:
									case NotifyCollectionChangedAction.Move:
										collection.ReInitialize(disabledDates);
										break;
									case NotifyCollectionChangedAction.Reset:
										collection.Clear();
										break;
								}
							}

                            // Assigning a new Style and then the original one changes
                            // CalendarDayStyle twice. Reassigning the same instance alone would
                            // not count as a property change.
                            var currentCalendarDayStyle = calendar.CalendarDayStyle;
                            calendar.CalendarDayStyle = new Style();
                            calendar.CalendarDayStyle = currentCalendarDayStyle;
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

		#endregion NotifyPropertyChangedWrapper
	}
}
