/*
 * Kinds of station with explicit numeric values, shown by the enum display type converter under
 * localized names.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Tormera.Common.Converters;
using Tormera.Common.Properties;

namespace Tormera.Common
{
    [TypeConverter(typeof(EnumDisplayTypeConverter))]
    public enum StationType
    {
        /// <summary>
        /// The explicit values keep the numbers fixed even if the members are reordered.
        /// </summary>
        [Display(ResourceType = typeof(Resources), Name = "Permanent")]
        Permanent = 0,
        [Display(ResourceType = typeof(Resources), Name = "Portable")]
        Portable = 1
    }
}
