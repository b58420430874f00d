using System;
using Tormera.Common.Converters;

namespace Tormera.Globalization
{
    /// <summary>
    /// Describes enum values by their Display name (localized when the attribute names a resource
    /// type) or, without one, by the member name.
    /// </summary>
    public class EnumDescriptionConverter : EnumDisplayTypeConverter
    {
        public EnumDescriptionConverter(Type enumType)
            : base(enumType)
        {
        }

        public string GetEnumDescriptionFromResource(Enum value)
        {
            return ConvertToString(value);
        }
    }
}
