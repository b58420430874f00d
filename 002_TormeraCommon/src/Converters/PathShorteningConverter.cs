/*
 * Shortens a long path string for display, using the Windows shell function PathCompactPathEx,
 * which puts an ellipsis in place of part of the path. The binding parameter is the maximum
 * length, 60 by default, and must be greater than 20 and at most 260. Shorter paths are returned
 * unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Data;

namespace Tormera.Common.Converters
{
    [ValueConversion(typeof(string), typeof(string))]
    public class PathShorteningConverter : IValueConverter
    {
        /// <summary>
        /// This limit is exclusive, so a maximum of 20 is rejected and 21 is accepted.
        /// </summary>
        private const int MinimumPathLength = 20;
        /// <summary>
        /// This value is both the highest maximum accepted and the capacity of the output buffer.
        /// </summary>
        private const int MaximumPathLength = 260;

        [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
        private static extern bool PathCompactPathEx(
            [Out] StringBuilder pszOut,
            string szPath,
            int cchMax,
            int dwFlags);

        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            if (value != null && value.GetType() != typeof(string)) throw new ArgumentException("Value to be converted should be a string representing a valid path.", nameof(value));
            // Only a boxed int passes this check, so a string such as "40" from XAML throws
            // ArgumentException.
            if (parameter != null && parameter.GetType() != typeof (int)) throw new ArgumentException("Parameter should be an integer.", nameof(parameter));

            // A null value becomes an empty string, which the length test below returns unchanged.
            if (!(value is string path))
            {
                path = string.Empty;
            }

            var maxLength = (parameter != null)
                                ? (int) parameter
                                : 60;

            if (!(maxLength > MinimumPathLength && maxLength <= MaximumPathLength))
            {
                var message = "Maximum length must be between {0} and {1} characters.".FormatWith(MinimumPathLength, MaximumPathLength);
                throw new ArgumentException(message, nameof(parameter));
            }

            // A path exactly as long as the maximum still goes to the shell function.
            if (path.Length < maxLength) return path;

            var result = new StringBuilder(MaximumPathLength);

            // The character count passed to the shell function includes the terminating null, so
            // the text returned is at most maxLength − 1 characters long.
            PathCompactPathEx(result, path, maxLength, 0);

            return result.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
