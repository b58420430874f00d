using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tormera.Common.Gui
{
    public static class ComboBoxExtensionMethods
    {
        /// <summary>
        /// Adds a number of convenient helper methods for binding the key/value pairs inside a dictionary translation table to a DropDownList.
        /// </summary>
        /// <remarks>BindToKeyValuePair has two overloads. The first allows for various style options for the DropDownList. This overload
        /// uses the default formatting for drop down lists. </remarks>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="comboBox"></param>
        /// <param name="data"></param>
        /// <param name="style"></param>
        public static void BindToKeyValuePair<TValue>(this ComboBox comboBox, IEnumerable<KeyValuePair<string, TValue>> data, ComboBoxStyle style = ComboBoxStyle.DropDownList)
        {
            // DataSource is set first; the member names below must match the Key and Value
            // properties of KeyValuePair, so the key is shown and SelectedValue returns the value.
            comboBox.DataSource = data;
            comboBox.DisplayMember = "Key";
            comboBox.ValueMember = "Value";
            comboBox.DropDownStyle = style;
        }

        /// <summary>
        /// Binds a dictionary translation table to the source of a DropDownList.
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="comboBox"></param>
        /// <param name="data"></param>
        public static void BindToDictionary<TValue>(this ComboBox comboBox, IEnumerable<KeyValuePair<string, TValue>> data)
        {
            // DataSource accepts only an IList or IListSource, so the sequence is copied into an
            // array. A lazy query passed straight to BindToKeyValuePair would be rejected.
            comboBox.BindToKeyValuePair(data.ToArray(), ComboBoxStyle.DropDownList);
        }

        /// <summary>
        /// Safely sets the selected value property of a dropdown list.
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        public static void SafeSetSelectedValue(this ComboBox comboBox, object value, object defaultValue = null)
        {
            // Runs on the control's UI thread. Invoke blocks the caller until it finishes.
            Action<ComboBox, object, object> code = (control, preferredValue, fallbackValue) =>
            {
                try
                {
                    control.SelectedValue = preferredValue;
                }
                catch (NullReferenceException)
                {
                }
                // A value not in the list, or null, leaves nothing selected. Only then is the
                // default tried, and only when one was given.
                if (control.SelectedValue == null && defaultValue != null)
                {
                    control.SelectedValue = fallbackValue;
                }
            };
            if (comboBox.InvokeRequired)
            {
                comboBox.Invoke(code, comboBox, value, defaultValue);
            }
            else code(comboBox, value, defaultValue);
        }
    }
}
