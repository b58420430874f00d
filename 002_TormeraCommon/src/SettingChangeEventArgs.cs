using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Tormera.Common
{
    /// <summary>
    /// Event arguments class for events indicating that settings have changed.
    /// </summary>
    public class SettingChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingChangeEventArgs"/> class.
        /// </summary>
        /// <param name="name">The name that changed.</param>
        /// <param name="previousValue">The previous value (before change).</param>
        public SettingChangeEventArgs(string name, object previousValue)
        {
            Name = name;
            PreviousValue = previousValue;
        }

        /// <summary>
        /// Gets the name of the parameter that has changed.
        /// </summary>
        /// <value>The parameter name.</value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the previous value of the parameter that has changed.
        /// </summary>
        /// <value>The previous value.</value>
        public object PreviousValue { get; private set; }

        /// <summary>
        /// Prepends the name of the given setting changed event with the specified string.
        /// </summary>
        /// <param name="prepend">The string to prepend to the event name (e.g. the parent object name).</param>
        /// <returns>A copy of the event args (with the name changed).</returns>
        public SettingChangeEventArgs PrependName(string prepend)
        {
            var sb = new StringBuilder(prepend);
            // Names starting with '[' are index segments and join without a dot. "Parent" with
            // "Child" gives "Parent.Child", with "[2]" gives "Parent[2]", and with an empty name
            // gives "Parent".
            if (Name.Length != 0 && !Name.StartsWith("[", StringComparison.Ordinal))
            {
                sb.Append('.');
            }
            sb.Append(Name);
            return new SettingChangeEventArgs(sb.ToString(), PreviousValue);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return $"{Name} changed, Previous value: {PreviousValue}";
        }
    }
}
