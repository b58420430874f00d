/*
 * Unit tests drive view models and their commands directly and check the state each change leaves
 * behind. They cover date and time pickers stepping within limits, selection models, navigation
 * history, context help chosen from the current location, and the About add-in's name. Each test
 * builds its own objects, so no state is shared between tests. The navigation tests rely on
 * NavigatedThrough moving each pending location into CurrentLocation before the next one is set.
 */
using System;
using System.Globalization;
using System.Linq;
using StructureMap;
using Tormera.Common.Gui;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Help;
using Tormera.Common.Registration;
using Xunit;

namespace Tormera.Common.Tests
{
    // View models and commands that touch only ICommand, ObservableCollection and plain .NET;
    // no WPF type is created here.
    public class ViewModelTests
    {
        [Fact]
        public void TimeAndDatePickersStepWithinTheirLimits()
        {
            // Time picker: fields are clamped, never carried.
            var picker = new TimePickerViewModel { SelectedValue = new TimeSpan(23, 59, 0), CurrentState = TimePickerEditState.EditHours };
            // Incrementing hours at 23:59 leaves the hour at 23 because the field stops at its
            // top. The minute decrement that follows then gives 23:58.
            picker.IncrementCurrentField.Execute(null);
            picker.CurrentState = TimePickerEditState.EditMinutes;
            picker.DecrementCurrentField.Execute(null);
            Assert.Equal(new TimeSpan(23, 58, 0), picker.SelectedValue);

            // Time stepper: 12-hour display, and a step past LatestTime is disabled.
            var time = new SelectTimeViewModel { SelectedTime = new DateTime(2020, 1, 1, 13, 5, 0), LatestTime = new DateTime(2020, 1, 1, 13, 30, 0) };
            // 13:05 plus one hour is 14:05, which is past LatestTime 13:30, so the command reports
            // that it cannot run.
            Assert.False(time.AddHourCommand.CanExecute(null));
            time.AddMinuteCommand.Execute(null);
            Assert.Equal(new DateTime(2020, 1, 1, 13, 6, 0), time.SelectedTime);
            // 13:06 shows its hour as "01" because the hour text is in 12-hour form with a leading
            // zero.
            Assert.Equal("01", time.SelectedHours);
            // AM/PM flips within the day, and a flip past LatestTime does nothing.
            time.LatestTime = new DateTime(2020, 1, 1, 23, 59, 59);
            // With LatestTime moved to 23:59:59, flipping 13:06 (PM) goes back twelve hours to
            // 01:06 on the same date.
            time.ToggleAmPmCommand.Execute(null);
            Assert.Equal(new DateTime(2020, 1, 1, 1, 6, 0), time.SelectedTime);
            // Flipping 01:06 to PM would give 13:06, which is past the 13:00 limit, so the next
            // toggle leaves the time unchanged.
            time.LatestTime = new DateTime(2020, 1, 1, 13, 0, 0);
            time.ToggleAmPmCommand.Execute(null);
            Assert.Equal(new DateTime(2020, 1, 1, 1, 6, 0), time.SelectedTime);

            // Date and time: 31 Jan + 1 month lands on 29 Feb and the inner time picker follows.
            var dateTime = new SelectDateTimeViewModel { SelectedDateTime = new DateTime(2020, 1, 31, 10, 0, 0) };
            Assert.True(dateTime.AddMonthCommand.CanExecute(null));
            // 2020 is a leap year, so the day is clamped to 29 rather than spilling into March.
            dateTime.AddMonthCommand.Execute(null);
            Assert.Equal(new DateTime(2020, 2, 29, 10, 0, 0), dateTime.SelectedDateTime);
            // Checks that the nested time view model was updated too, not only the combined value.
            Assert.Equal(10, dateTime.SelectTimeViewModel.SelectedTime.Hour);

            // Limits: reversed bounds are swapped and the selection is clamped into them.
            var limited = new DateTimePickerViewModel { MinimumDate = new DateTime(2020, 12, 31), MaximumDate = new DateTime(2020, 1, 1) };
            // The reversed bounds become 1 Jan to 31 Dec 2020. A June 2021 value lies above the
            // maximum and comes back as 31 Dec 2020.
            limited.SelectedDateAndTime = new DateTime(2021, 6, 1);
            Assert.Equal(new DateTime(2020, 12, 31), limited.SelectedDateAndTime);
        }

        [Fact]
        public void SelectionViewModelsTrackTheUsersChoices()
        {
            var apple = new SelectableItem<string>("Apple", true);
            var pear = new SelectableItem<string>("Pear");
            var combo = new CheckedComboBoxViewModel(new ISelectableItem[] { apple, pear });
            // Apple starts selected and Pear does not, so the all-items state is null, meaning
            // mixed. Ticking Pear turns it to true.
            Assert.Null(combo.AllItemsState);
            pear.Selected = true;
            Assert.True(combo.AllItemsState);
            // Plain names that are no resource key are shown as they are (was ",").
            Assert.Equal("Apple,Pear", combo.SelectedItemsText);

            // Setting SelectedValue picks the item whose Value equals 2.
            var options = new OptionSet<int>(1, 2, 3) { SelectedValue = 2 };
            Assert.Equal(2, options.SelectedItem.Value);

            var lists = new DoubleListViewModel();
            lists.LeftList.Add(new MonitoredListTextEntry("x"));
            lists.LeftList.Add(new MonitoredListTextEntry("y"));
            // Both entries leave the left list and arrive in the right one.
            lists.MoveAllToRightCommandHandler.Execute(null);
            Assert.Empty(lists.LeftList);
            Assert.Equal(2, lists.RightList.Count);
            // Built from a list that already has entries, its move-all command is enabled at once.
            var filled = new DoubleListViewModel(new MonitoredList("Left List") { new MonitoredListTextEntry("z") }, new MonitoredList("Right List"));
            Assert.True(filled.MoveAllToRightCommandHandler.CanExecute(null));

            // A 0,0 location is reported invalid, while 51.5, -0.1 passes.
            Assert.False(new LocationViewModel(0, 0).IsValid);
            Assert.True(new LocationViewModel(51.5, -0.1).IsValid);
        }

        // Stands in for GuiAddInSubjectWpfShim, which shows each pending location at once.
        private static NavigationViewModel NavigatedThrough(params string[] locations)
        {
            var navigation = new NavigationViewModel();
            navigation.PropertyChanged += (s, e) =>
            {
                // Copies the pending location into CurrentLocation only when the two differ, so a
                // location that is already current is not set again.
                if (e.PropertyName == nameof(NavigationViewModel.PendingLocation) && navigation.PendingLocation != navigation.CurrentLocation)
                    navigation.CurrentLocation = navigation.PendingLocation;
            };
            // Each location becomes pending in turn, and the handler has made it current before
            // the next one is set. This builds the history one step at a time.
            foreach (var location in locations) navigation.PendingLocation = location;
            return navigation;
        }

        [Fact]
        public void BackDropsTheEntriesUpToTheChosenOne()
        {
            var navigation = NavigatedThrough("A", "B", "C", "D");
            // History lists earlier locations newest first and leaves out the current location, D.
            Assert.Equal(new[] { "C", "B", "A" }, navigation.History);
            // Argument 1 selects History index 1, which is B. B becomes current, and both C and B
            // leave the history, so only A remains.
            navigation.BackCommand.Execute(1);
            Assert.Equal("B", navigation.CurrentLocation);
            Assert.Equal(new[] { "A" }, navigation.History);
        }

        [Fact]
        public void BackToTheCurrentLocationDoesNotThrow()
        {
            // The history here is B then A, with A current, so index 1 points at the location that
            // is already current.
            var navigation = NavigatedThrough("A", "B", "A");
            Assert.True(navigation.BackCommand.CanExecute(1));
            navigation.BackCommand.Execute(1);
            Assert.Equal("A", navigation.CurrentLocation);
            Assert.Empty(navigation.History);
        }

        /// <summary>
        /// A minimal INavigable whose NavigateTo only sets CurrentLocation. The two events exist to
        /// satisfy the interface and are never raised by this class.
        /// </summary>
        private class Navigator : INavigable
        {
            public event EventHandler<NavigationCancelEventArgs> BeforeNavigateTo;
            public event EventHandler<NavigationEventArgs> NavigatedTo;
            public bool NavigateTo(string location) { CurrentLocation = location; return true; }
            public string CurrentLocation { get; set; }
        }

        [Fact]
        public void ContextHelpShowsTheTopicOfTheCurrentLocation()
        {
            // "1" is the topic used when no rule matches, as the "Elsewhere" case below shows.
            var help = new ApplicationHelp("app.chm", "1");
            string shown = null;
            // The Launcher is replaced so that Show records file and topic as "file#topic" instead
            // of opening anything.
            help.Launcher = (file, topic) => shown = file + "#" + topic;
            // Any location beginning with "Reports:" maps to topic 77.
            help.ForLocationStarting("Reports:").UseTopic("77");
            var container = new Container(c =>
            {
                c.For<IApplicationHelp>().Use(help);
                // Topic 1000 for "Settings", asserted below, is not set in this test. It comes
                // from the registrations the loader reads from this container.
                c.For<IContextHelpRegistration>().Add<CommonGuiHelpRegistration>();
            });
            var navigator = new Navigator { CurrentLocation = "Settings" };
            // After this call, each Show uses the navigator's location at the moment Show is
            // called, as the later changes to CurrentLocation show.
            new ContextHelpLoader(container).RegisterContextHelp(navigator);

            help.Show();
            Assert.Equal("app.chm#1000", shown);
            navigator.CurrentLocation = "Reports:Daily";
            help.Show();
            Assert.Equal("app.chm#77", shown);
            navigator.CurrentLocation = "Elsewhere";
            help.Show();
            // A location that no rule matches falls back to the default topic 1.
            Assert.Equal("app.chm#1", shown);
            // shown is cleared first so that the next assertion proves Show ran again with a null
            // location and still picked topic 1.
            shown = null;
            navigator.CurrentLocation = null;
            help.Show();
            Assert.Equal("app.chm#1", shown);
        }

        [Fact]
        public void AboutAddInIsNamedAbout()
        {
            // Was named with the system log caption.
            Assert.Equal(Properties.Resources.About, new AboutAddIn(new AboutPanelViewModel()).Name);
        }
    }
}
