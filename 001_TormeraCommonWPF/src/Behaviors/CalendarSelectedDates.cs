using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Infragistics.Controls.Editors;
using log4net;
using Tormera.Common.Registration;

namespace Tormera.Common.WPF.Behaviors
{
    /// <summary>
    /// Used to allow a single XamCalendar control to reflect multiple date selections.
    /// </summary>
    public class CalendarSelectedDates
    {
        /// <summary>
        /// Registry of calendars currently bound to a collection; each calendar's Tag holds its
        /// collection, which is how change notifications find their calendar. Entries leave only
        /// when the bound value becomes null.
        /// </summary>
        internal static readonly List<XamCalendar> CalendarList = new List<XamCalendar>();

        /// <summary>
        /// Attached property: binding an ObservableCollection of dates puts the calendar into
        /// multiple selection and mirrors the collection into its selected days.
        /// </summary>
        public static readonly DependencyProperty SelectedDatesProperty = DependencyProperty.RegisterAttached("SelectedDates",
            typeof (ObservableCollection<DateTime>),
            typeof (CalendarSelectedDates),
            new PropertyMetadata(null, SelectedDatesChanged));

        public static void SetSelectedDates(DependencyObject d, ObservableCollection<DateTime> value)
        {
            d.SetValue(SelectedDatesProperty, value);
        }

        public static ObservableCollection<DateTime> GetSelectedDatesProperty(DependencyObject d)
        {
            return (ObservableCollection<DateTime>)d.GetValue(SelectedDatesProperty);
        }

        /// <summary>
        /// Runs on every value change. Non-calendar targets are ignored, and any exception is
        /// logged rather than thrown to the binding system.
        /// </summary>
        private static void SelectedDatesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var calendar = sender as XamCalendar;
                if(calendar != null) //Only handle the sender being an XamCalendar...
                {
                    var newCollection = e.NewValue as ObservableCollection<DateTime>;
                    if (newCollection != null)
                    {
                        // The Tag follows the newest collection, so a calendar already in the list
                        // mirrors a second, different collection too.
                        calendar.Tag = newCollection; //Store the collection that has been associated with this specific control instance.
                        if (!CalendarList.Contains(calendar))
                        {
                            CalendarList.Add(calendar);
                        }
                        //Set the selection mode, then add all of the days in the collection as selected days.
                        calendar.SelectionMode = CalendarDateSelectionMode.Multiple;
                        // Days selected earlier are cleared first, so only the new collection's
                        // days stay selected.
                        calendar.SelectedDates.Clear();
                        foreach (var date in newCollection)
                        {
                            calendar.SelectedDates.Add(date);
                        }

                        //Set the active date to the maximum of the selected dates.
                        if (calendar.SelectedDates.Count > 0)
                            calendar.ActiveDate = calendar.SelectedDates.Max(x => x.Date);
                        else
                            calendar.ActiveDate = calendar.MaxDate;

                        // The handler is attached whenever a non-null collection arrives; the old
                        // collection's handler is removed below.
                        newCollection.CollectionChanged += SelectedDates_CollectionChanged;
                    }

                    //Clean up the old collection - ensuring that we remove event handlers.
                    var oldCollection = e.OldValue as ObservableCollection<DateTime>;
                    // The old collection is always unhooked; the calendar is unregistered only
                    // when the new value is null.
                    if (oldCollection != null)
                    {
                        if (e.NewValue == null && CalendarList.Contains(calendar)) //Just remove the existing collection when the new one is null
                        {
                            calendar.Tag = null; //Collection will no longer be associated with a specific calendar instance
                            CalendarList.Remove(calendar);
                        }

                        //Remove the association between the old collection and its associated calendar.
                        oldCollection.CollectionChanged -= SelectedDates_CollectionChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception updating SelectedDates property.", ex);
            }
        }

        static readonly ILog Logger = LogManager.GetLogger(typeof(CalendarSelectedDates));

        /// <summary>
        /// Collection changes may come from any thread, so the work is marshalled to the UI thread
        /// before touching the calendar.
        /// </summary>
        private static void SelectedDates_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Keeps the selected dates in the calendar control in sync with the collection in response to changes in the collection,
            // and sets the active date to the latest selected date.
            WpfHelper.TriggerOnUiThread(() => {
                try
                {
                    var selectedDates = sender as ObservableCollection<DateTime>;
                    // Matching is by reference against each calendar's Tag, so only the exact
                    // collection instance that was registered is found.
                    var calendar = CalendarList.FirstOrDefault(x => x.Tag == selectedDates);
                    if (calendar != null)
                    {
                        switch (e.Action)
                        {
                            case NotifyCollectionChangedAction.Add:
                                foreach (DateTime date in e.NewItems)
                                {
                                    // Skips days already selected so a repeated date in the
                                    // collection does not add a duplicate selection.
                                    if (calendar.SelectedDates.All(x => x != date))
                                        calendar.SelectedDates.Add(date);
                                }
                                break;
                            case NotifyCollectionChangedAction.Remove:
                                foreach (DateTime date in e.OldItems)
                                {
                                    calendar.SelectedDates.Remove(date);
                                }
                                break;
                            // A replaced date is deselected, then its successor is added as for Add.
                            case NotifyCollectionChangedAction.Replace:
                                foreach (DateTime date in e.OldItems)
                                {
                                    calendar.SelectedDates.Remove(date);
                                }
                                goto case NotifyCollectionChangedAction.Add;
                            // Reset clears every selected day; Move changes no day, so it is not
                            // mirrored.
                            case NotifyCollectionChangedAction.Reset:
                                calendar.SelectedDates.Clear();
                                break;
                        }
                        //Set the active date to the maximum of the selected dates.
                        if (calendar.SelectedDates.Count > 0)
                        {
                            //Must order by date to get the appropriate behaviour
                            calendar.ActiveDate = calendar.SelectedDates.OrderBy(x => x.Date).LastOrDefault();
                        
                        } else
                        {
                            // With nothing selected the view moves to MaxDate.
                            calendar.ActiveDate = calendar.MaxDate; //if no selected days, then set to max date.
                        }
                    }
                    else
                    {
                        Logger.Debug("Saw collection change notification from a collection that is not associated with a calendar control.");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Exception in selected date synchronization.", ex);
                }
            });
        }
        

    }
}
