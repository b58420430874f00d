/*
 * Parameter describing which enum value counts as a match, stored as text, and the visibilities to
 * use on a match and on a mismatch. The generic subclass takes a typed enum value and its own
 * visibilities, while the base class uses fixed defaults.
 */
using System.Windows;

namespace Tormera.Common.Converters
{
    public class EnumMatchToVisibilityConverterParameter
    {
        public EnumMatchToVisibilityConverterParameter(string matchValue)
        {
            MatchValue = matchValue;
            // By default a match is Visible and a mismatch Collapsed; only the generic subclass
            // can change these values, through the protected setters.
            MatchVisibility = Visibility.Visible;
            NonMatchVisibility = Visibility.Collapsed;
        }

        public string MatchValue { get; }
        public Visibility MatchVisibility { get; protected set; }
        public Visibility NonMatchVisibility { get; protected set; }

        public override string ToString()
        {
            // The text lists all three settings, for example "{EnumMatchToVisibilityConverter
            // Match Open, VisibilityIfMatch: Visible, VisibilityIfNotMatched: Collapsed}".
            return $"{{EnumMatchToVisibilityConverter Match {MatchValue}, VisibilityIfMatch: {MatchVisibility}, VisibilityIfNotMatched: {NonMatchVisibility}}}";
        }
    }

    public class EnumMatchToVisibilityConverterParameter<TEnum> : EnumMatchToVisibilityConverterParameter where TEnum : struct
    {
        public EnumMatchToVisibilityConverterParameter(TEnum matchValue, Visibility matchVisibility, Visibility nonMatchVisibility)
            : base(matchValue.ToString())
        {
            MatchVisibility = matchVisibility;
            NonMatchVisibility = nonMatchVisibility;
        }
    }
}
