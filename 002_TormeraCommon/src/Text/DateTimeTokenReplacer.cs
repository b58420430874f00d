using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Tormera.Common.Text
{
    /// <summary>
    /// Replaces each {format} token, e.g. {yyyyMMdd}, with the date formatted by that DateTime
    /// format (invariant culture).
    /// </summary>
    public class DateTimeTokenReplacer : ITokenReplacer<DateTime>
    {
        public string ReplaceKnownTokens(string formatString, DateTime tokenSource)
        {
            return Regex.Replace(formatString, @"\{([^{}]+)\}",
                m => tokenSource.ToString(m.Groups[1].Value, CultureInfo.InvariantCulture));
        }
    }
}
