/*
 * Creates license properties from XML elements. The element's local name chooses the type, Integer
 * or String, the Name attribute gives the name, and the inner XML is applied through
 * ValueAsString. Any other element name returns null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Tormera.Common.Services;

namespace Tormera.Common.Licensing
{
    internal class PropertyFactory
    {
        private delegate IProperty PropertyCreator(string name);
        private readonly Dictionary<string, PropertyCreator> _methods;

        internal PropertyFactory()
        {
            _methods = new Dictionary<string, PropertyCreator>
                           {
                               {"Integer", name => new IntegerProperty(name, 0)},
                               {"String", name => new StringProperty(name, string.Empty)}
                           };
        }

        public IProperty? CreatePropertyFrom(XmlElement node)
        {
            // GetAttribute returns an empty string when the attribute is missing, so the property
            // is then unnamed.
            var name = node.GetAttribute("Name");
            var type = node.LocalName;
            if (_methods.TryGetValue(type, out PropertyCreator? method))
            {
                IProperty property = method(name);
                // For example, an Integer element with Name "Seats" and content "5" gives an
                // IntegerProperty named "Seats" whose value is set from "5".
                property.ValueAsString = node.InnerXml;
                return property;
            }
            return null;
        }
    }
}
