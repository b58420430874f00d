using System;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// Navigation event argument.
    /// </summary>
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(string location)
        {
            this.Location = location;
        }

        /// <summary>
        /// Location that is being navigated to.
        /// </summary>
        public string Location { get; }

        /// <summary>
        /// Location split into segments.
        /// </summary>
        public string[] LocationElements
        {
            // Location must not be null here; "a:b:c" splits into three elements.
            get { return this.Location.Split(':'); }
        }
    }
}
