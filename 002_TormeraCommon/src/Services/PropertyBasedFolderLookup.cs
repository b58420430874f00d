/*
 * Resolves a standard folder's path from a named property in the property service, and SetPath
 * stores a new path under the same name. Lookup returns whatever that property holds, which can be
 * null when nothing is stored.
 */
namespace Tormera.Common.Services
{
    public class PropertyBasedFolderLookup : FolderLookupBase, IConfigurableFolderLookup
    {
        private readonly IPropertyService _properties;
        private readonly string _propertyName;

        public PropertyBasedFolderLookup(StandardFolder folder, IPropertyService propertyService, string propertyName)
        {
            Folder = folder;
            _properties = propertyService;
            _propertyName = propertyName;
        }

        public override string Lookup()
        {
            return _properties.GetValue<string>(_propertyName);
        }

        public void SetPath(string value)
        {
            _properties.SetValue(_propertyName, value);
        }
    }
}
