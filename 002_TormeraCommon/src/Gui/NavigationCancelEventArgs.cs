using System;
using System.ComponentModel;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// Event argument that carries the URI and cancel status. This
    /// event gets fired just before the actual navigation.
    /// </summary>
    public class NavigationCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Create an instance of navigation
        /// </summary>
        /// <param name="currentLocation">The currenlt active navigation location - if empty the root will be taken as the active location.</param>
        public NavigationCancelEventArgs(string currentLocation, string newLocation)
        {
            CurrentLocation = currentLocation;
            NewLocation = newLocation;
        }

        public string CurrentLocation { get; }

        /// <summary>
        /// This is the returned URI. Wire into this event to override the destination
        /// screen.
        /// </summary>
        public string NewLocation { get;  }

        public string[] CurrentLocationElements
        {
            // A null location is treated as empty, which gives one empty element rather than none;
            // "a:b" gives two elements.
            get { return (CurrentLocation ?? String.Empty).Split(':'); }
        }
        
        public string[] NewLocationElements
        {
            get { return (NewLocation ?? String.Empty).Split(':'); }
        }
    }
}
