/*
 * WPF converter between TEnum values and the display names supplied by an EnumLocalizer. Convert
 * unboxes the bound value to TEnum and asks the localizer for its name. ToLocalizedString offers
 * the same lookup to code, outside a binding.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Tormera.Common.Localization;

namespace Tormera.Common.Converters
{
    public class EnumLocalizationConverter<TEnum> : IValueConverter where TEnum : struct, Enum
    {
        private readonly EnumLocalizer<TEnum> _localizer;

        public EnumLocalizationConverter(EnumLocalizer<TEnum> localizer)
        {
            // The localizer is used for every lookup in both directions, so it must be set for
            // either method to work.
            _localizer = localizer;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) 
                return null;

            // This is an unboxing cast, so a value of an unrelated type throws
            // InvalidCastException instead of returning null.
            var @enum = (TEnum)value;
            return _localizer.GetLocalName(@enum);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            var localName = (string) value;
            // The localized name that Convert gives is looked up first, then the member name is
            // parsed. Text that matches neither becomes default(TEnum) instead of failing.
            foreach (TEnum member in Enum.GetValues(typeof(TEnum)))
                if (_localizer.GetLocalName(member) == localName) return member;
            // Enum.TryParse also accepts numeric text, so "3" becomes (TEnum)3 even if no member
            // has that value.
            return Enum.TryParse<TEnum>(localName, out var @enum) ? @enum : default(TEnum);
        }
        
        public string ToLocalizedString(object value)
        {
            // It passes no parameter and uses CurrentCulture, and returns null for a null value.
            return (string)Convert(value, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
