using System;
using System.Collections.Generic;
using System.Globalization;

namespace Tormera.Core.Util
{
    public static class StringExtensions
    {
        /// <summary>
        /// string.Format with the current culture.
        /// </summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>
        /// The lines of the text ("\r\n", "\n" or "\r" separated), without empty ones.
        /// </summary>
        public static IEnumerable<string> SplitOnNewlineRemovingEmptyEntries(this string text)
        {
            return (text ?? string.Empty).Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
