using System;

namespace Tormera.Common
{
    /// <summary>
    /// Class that contains an updated time as its' state.
    /// </summary>
    public class TimeUpdateEventArgs : EventArgs
    {
        private readonly DateTime updatedTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeUpdateEventArgs"/> class.
        /// </summary>
        /// <param name="updatedTime">The updated time.</param>
        public TimeUpdateEventArgs(DateTime updatedTime)
        {
            // Stored as given, with no conversion between local and UTC time, so Kind is whatever
            // the caller passed.
            this.updatedTime = updatedTime;
        }

        /// <summary>
        /// Gets the updated time.
        /// </summary>
        /// <value>The updated time.</value>
        public DateTime UpdatedTime
        {
            get { return updatedTime; }
        }
    }
}
