/*
 * Shows a string property as asterisks instead of its text, passing other values to the base
 * converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Tormera.Common {
    public class PasswordStringConverter : StringConverter {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType.GetType() == typeof(string)) {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            // A string of length n becomes n+1 asterisks ("abc" gives four); null gives between 1
            // and 10, since Random.Next(10) returns 0 to 9 and one asterisk is always there.
            if (value == null || value.GetType() == typeof(string)) {
                var display = "*";
                var r = new Random();

                var length = value != null ? ((string)value).Length : r.Next(10);

                for (var i = 0; i < length; i++) {
                    display = display + "*";
                }
                return display;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
