/*
 * Supplies a display name read from Resources under the current culture each time it is requested,
 * falling back to the resource key itself when no entry exists.
 */
using System.ComponentModel;
using Tormera.Common.Properties;

namespace Tormera.Common.Localization
{
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string resourceName;

        public LocalizedDisplayNameAttribute(string resourceName)
        {
            this.resourceName = resourceName;
        }

        public override string DisplayName => Resources.ResourceManager.GetString(resourceName, System.Globalization.CultureInfo.CurrentCulture)
                                              ?? resourceName;
    }

}
