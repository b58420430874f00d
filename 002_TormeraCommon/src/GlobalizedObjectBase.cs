using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;


namespace Tormera.Common
{
    /// <summary>
    /// A base class that globalizes properties on type converters
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", MessageId = "Tormera.Common.GlobalizedPropertyDescriptor._converter")]
    public abstract class GlobalizedObjectBase : ICustomTypeDescriptor
    {
        // Cache the PropertyDescriptorCollection
        private PropertyDescriptorCollection _globalizedProperties;
        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Returns the class name
        /// </summary>
        /// <returns></returns>
        public String GetClassName()
        {
            // Passing true bypasses this object's own ICustomTypeDescriptor implementation, which
            // avoids calling back into these methods.
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Returns the attributes
        /// </summary>
        /// <returns></returns>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Returns the Component Name
        /// </summary>
        /// <returns></returns>
        public String GetComponentName()
        {
            string componentName = TypeDescriptor.GetComponentName(this, true);

            if (string.IsNullOrEmpty(componentName))
            {
                componentName = GetClassName();
                // Without a component name the class name is used without its namespace, so
                // Tormera.Common.Foo gives Foo. A name whose only period is its first character is
                // kept whole.
                int lastPeriod = componentName.LastIndexOf('.');
                if (lastPeriod > 0)
                {
                    // Remove the ".", if found
                    componentName = componentName.Substring(lastPeriod + 1);
                }
            }

            return componentName;

        }

        /// <summary>
        /// Returns the type converter
        /// </summary>
        /// <returns></returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Returns the default event
        /// </summary>
        /// <returns></returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Returns the default property
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Returns the specified editor
        /// </summary>
        /// <param name="editorBaseType"></param>
        /// <returns></returns>
        public Object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Returns the Events
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Returns the events
        /// </summary>
        /// <returns></returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Returns the globalized Properties
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {

            // Built on each call, as the attribute filter differs between callers; only the
            // unfiltered overload below caches its collection.
            PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, attributes, true);
            var globalizedProperties = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor oProp in baseProps)
            {
                // Each descriptor is wrapped so the property grid gets the globalized text
                // instead of the raw property data.
                globalizedProperties.Add(new GlobalizedPropertyDescriptor(oProp));
            }
            return globalizedProperties;
        }

        /// <summary>
        /// Returns the globalized properties
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties()
        {
            if (_globalizedProperties == null)
            {
                PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, true);
                _globalizedProperties = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor oProp in baseProps)
                {
                    _globalizedProperties.Add(new GlobalizedPropertyDescriptor(oProp));
                }
            }
            return _globalizedProperties;
        }

        /// <summary>
        /// Returns the owner of the property
        /// </summary>
        /// <param name="pd"></param>
        /// <returns></returns>
        public Object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor reads and writes its value on this object itself.
            return this;
        }
        #endregion
    }
}
