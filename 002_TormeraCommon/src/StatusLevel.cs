/*
 * Message levels ordered from Debug at value 0 to FatalError at value 4, each shown through a type
 * converter with a display name from Resources.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Tormera.Common.Converters;
using Tormera.Common.Properties;

namespace Tormera.Common
{
    [TypeConverter(typeof(EnumDisplayTypeConverter))]
    public enum StatusLevel
    {
        /// <summary>
        /// The values are implicit, so inserting a member shifts the number of every member after
        /// it.
        /// </summary>
        [Display(ResourceType = typeof(Resources), Name = "Debug")]
        Debug,
        [Display(ResourceType = typeof(Resources), Name = "Information")]
        Information,
        [Display(ResourceType = typeof(Resources), Name = "Warning")]
        Warning,
        [Display(ResourceType = typeof(Resources), Name = "Error")]
        Error,
        [Display(ResourceType = typeof(Resources), Name = "FatalError")]
        FatalError
    }
}
