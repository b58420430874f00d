using Tormera.Common.Commands;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// A ViewModel for maintaining the history of a user's journey within an application.
    /// </summary>
    public class NavigationViewModel : NotifyPropertyChangedBase
    {
        private string _pendingLocation;
        private string _currentLocation;

        /// <summary>
        /// Newest first: index 0 is the location shown just before the current one.
        /// </summary>
        private readonly List<string> _history = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationViewModel"/> class.
        /// </summary>
        public NavigationViewModel()
        {
            // The command parameter is an index into History.
            BackCommand = new RelayCommand<int>(NavigateToHistoricalEntry, CanNavigateToHistoricalEntry);
        }

        /// <summary>
        /// Gets or sets the current location the user is viewing.
        /// </summary>
        public string CurrentLocation
        {
            get => _currentLocation;
            set
            {
                string oldLocation = _currentLocation;

                // The old value is pushed to the front only on a real change, and a null or
                // whitespace old value is skipped. For example, going A, B, C leaves History as
                // [B, A].
                if (SetField(ref _currentLocation, value))
                {
                    // Only record non-blank entries
                    if (!string.IsNullOrWhiteSpace(oldLocation))
                    {
                        _history.Insert(0, oldLocation);
                    }

                    // If the pending location hasn't been updated, match it with the current 
                    // location.  This is common when a script sets the current location as opposed
                    // to a user invoking navigation.
                    if (_pendingLocation != _currentLocation)
                    {
                        // Keeps PendingLocation equal to CurrentLocation and raises its change
                        // notification.
                        PendingLocation = _currentLocation;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the location that's being opened.  This value hasn't been shown yet to
        /// the user.
        /// </summary>
        public string PendingLocation
        {
            get => _pendingLocation;
            set => SetField(ref _pendingLocation, value);
        }

        /// <summary>
        /// A listing of all past history.
        /// </summary>
        public IReadOnlyList<string> History => _history;

        /// <summary>
        /// Gets or sets the command to go back to a previously viewed location.
        /// </summary>
        public ICommand BackCommand { get; }

        /// <summary>
        /// Confirms whether the specified index is within the bounds of the collection.
        /// </summary>
        private bool CanNavigateToHistoricalEntry(int index)
        {
            return _history.Count > index;
        }

        /// <summary>
        /// Retrieves the historical entry at the specified index.
        /// </summary>
        /// <param name="index">The index in the history to navigate to.</param>
        private void NavigateToHistoricalEntry(int index)
        {
            string previousLocation = _history[index];
            // An entry equal to the current location (A, B, A) navigates nowhere, so no old
            // location is pushed onto the history.
            bool alreadyCurrent = string.Equals(previousLocation, CurrentLocation, StringComparison.OrdinalIgnoreCase);
            // Only PendingLocation changes here. CurrentLocation is left for whoever shows the
            // pending location.
            PendingLocation = previousLocation;

            // We've finally confirmed a user has navigated somewhere. History beyond this point
            // no longer exists if they have a user story which involves surfing.
            if (string.Equals(PendingLocation, CurrentLocation, StringComparison.OrdinalIgnoreCase))
            {
                // Drops the entries up to and including the chosen one, plus the location just
                // left when the navigation pushed it to the front.
                _history.RemoveRange(0, alreadyCurrent ? index + 1 : index + 2);
            }
        }
    }
}
