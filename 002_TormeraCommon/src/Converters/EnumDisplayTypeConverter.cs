/*
 * Type converter that turns an enum value into text using the name from the member's
 * DisplayAttribute, or the plain member name when the attribute is absent. All other destination
 * types, and values that do not name a single field, go to the base EnumConverter.
 */
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.DataAnnotations;

namespace Tormera.Common.Converters
{
    public class EnumDisplayTypeConverter : EnumConverter
    {
        public EnumDisplayTypeConverter(System.Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value != null)
                {
                    // For a combined flags value or a number with no member, ToString names no
                    // single field, so fieldInfo is null and the base conversion runs.
                    FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
                    if (fieldInfo != null)
                    {
                        DisplayAttribute nameAttribute = fieldInfo.GetCustomAttribute<DisplayAttribute>( false);
                        // GetName returns the attribute's Name, which may be looked up from a
                        // resource type if one is set on the attribute.
                        return nameAttribute == null ? value.ToString() : nameAttribute.GetName();
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
