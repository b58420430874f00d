using Tormera.Core.Util;

namespace Tormera.Common
{
    /// <summary>
    /// Makes FormatWith reachable from every Tormera.Common namespace without a using.
    /// </summary>
    public static class FormatWithExtensions
    {
        public static string FormatWith(this string format, params object[] args)
        {
            return StringExtensions.FormatWith(format, args);
        }
    }
}
