/*
 * Exposes a property service's properties as an editable list and writes every edit straight back.
 * The constructor copies the properties once and subscribes to each one's Changed event.
 * PersistChange then passes the changed key and value to the same service.
 */
using Tormera.Common.Services;
using System.Collections.Generic;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// A viewmodel that supports editing properties and immediately binding to a given preferences
    /// source.
    /// </summary>
    internal class PropertyEditingViewModel
    {
        private readonly IPropertyService _propertyService;

        /// <summary>
        /// Setting the Obsolete error flag to true makes any compiled call to this constructor an
        /// error. It fills its list from an in-memory service holding three sample defaults.
        /// </summary>
        [System.Obsolete("Do not use in code. Used for data binding in Visual Studio designer.", true)]
        public PropertyEditingViewModel()
            : this(GetDummyPropertyService())
        {
        }

        public PropertyEditingViewModel(IPropertyService propertyService)
        {
            _propertyService = propertyService;
            Properties = new List<IProperty>(_propertyService);
            foreach (IProperty property in Properties)
            {
                property.Changed += PersistChange;
            }
        }

        private void PersistChange(object sender, SettingChangeEventArgs e)
        {
            // Events raised by senders that are not IProperty are ignored.
            if (!(sender is IProperty property)) return;

            _propertyService.SetValue(property.Key, property.ValueAsObject);
        }

        public List<IProperty> Properties { get; private set; }

        private static IPropertyService GetDummyPropertyService()
        {
            InMemoryPropertyService propertyService = new InMemoryPropertyService();
            propertyService.SetDefaultValue("StringProperty", "Original");
            propertyService.SetDefaultValue("BooleanProperty", true);
            propertyService.SetDefaultValue("IntegerProperty", 54321);
            return propertyService;
        }
    }
}
