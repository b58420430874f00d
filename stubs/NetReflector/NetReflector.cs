// Stands in for Exortech.NetReflector.NetReflector (third-party NetReflector, not served here):
// reflection-based XML reading and writing of [ReflectorType] objects. The root element is the
// ReflectorType name; each [ReflectorProperty] member is a child element (ordered by member name),
// simple values as invariant text, nested objects as elements carrying their type name in the
// InstanceTypeKey attribute. Null values, and nested values whose class has no ReflectorType, are
// not written.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Exortech.NetReflector
{
    public static class NetReflector
    {
        public static object Read(string xml, NetReflectorTypeTable table)
        {
            return Read(CreateReader(xml), table);
        }

        public static void Read(string xml, object instance, NetReflectorTypeTable table)
        {
            ReadMembers(Load(CreateReader(xml)), instance, table);
        }

        public static object Read(XmlReader reader, NetReflectorTypeTable table)
        {
            var element = Load(reader);
            var type = table[element.Name]
                ?? throw new InvalidOperationException("No type is registered for the element " + element.Name + ".");
            var instance = Activator.CreateInstance(type);
            ReadMembers(element, instance, table);
            return instance;
        }

        public static string Write(object target)
        {
            using (var text = new StringWriter(CultureInfo.InvariantCulture)) {
                using (var writer = new XmlTextWriter(text)) {
                    Write(writer, target);
                }
                return text.ToString();
            }
        }

        public static void Write(XmlWriter writer, object target)
        {
            var name = TypeName(target.GetType())
                ?? throw new InvalidOperationException(target.GetType().FullName + " is not marked with a ReflectorType attribute.");
            writer.WriteStartElement(name);
            WriteMembers(writer, target);
            writer.WriteEndElement();
        }

        private static XmlReader CreateReader(string xml)
        {
            return XmlReader.Create(new StringReader(xml),
                new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
        }

        private static XmlElement Load(XmlReader reader)
        {
            var document = new XmlDocument { XmlResolver = null };
            document.Load(reader);
            return document.DocumentElement;
        }

        private static string TypeName(Type type)
        {
            return type.GetCustomAttribute<ReflectorTypeAttribute>()?.Name;
        }

        /// <summary>Public instance properties and fields carrying [ReflectorProperty], by member name.</summary>
        private static (MemberInfo Member, ReflectorPropertyAttribute Attribute)[] Members(Type type)
        {
            return type.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m is PropertyInfo || m is FieldInfo)
                .Select(m => (Member: m, Attribute: m.GetCustomAttribute<ReflectorPropertyAttribute>()))
                .Where(m => m.Attribute != null)
                .OrderBy(m => m.Member.Name, StringComparer.Ordinal)
                .ToArray();
        }

        private static Type MemberType(MemberInfo member)
        {
            return member is PropertyInfo property ? property.PropertyType : ((FieldInfo)member).FieldType;
        }

        private static void WriteMembers(XmlWriter writer, object target)
        {
            foreach (var (member, attribute) in Members(target.GetType())) {
                var value = member is PropertyInfo property ? property.GetValue(target) : ((FieldInfo)member).GetValue(target);
                if (value == null) {
                    continue;
                }
                var valueTypeName = TypeName(value.GetType());
                if (valueTypeName != null) {
                    writer.WriteStartElement(attribute.Name);
                    if (attribute.InstanceTypeKey != null) {
                        writer.WriteAttributeString(attribute.InstanceTypeKey, valueTypeName);
                    }
                    WriteMembers(writer, value);
                    writer.WriteEndElement();
                } else if (attribute.InstanceTypeKey == null && !MemberType(member).IsInterface) {
                    writer.WriteElementString(attribute.Name, Convert.ToString(value, CultureInfo.InvariantCulture));
                }
            }
        }

        private static void ReadMembers(XmlElement element, object instance, NetReflectorTypeTable table)
        {
            foreach (var (member, attribute) in Members(instance.GetType())) {
                var node = (XmlNode)element[attribute.Name] ?? element.Attributes[attribute.Name];
                if (node == null) {
                    if (attribute.Required) {
                        throw new InvalidOperationException("Missing Xml node (" + attribute.Name + ") for required member ("
                                                            + instance.GetType().FullName + "." + member.Name + ").");
                    }
                    continue;
                }
                var value = ReadValue(node, MemberType(member), attribute, table);
                if (member is PropertyInfo property) {
                    property.SetValue(instance, value);
                } else {
                    ((FieldInfo)member).SetValue(instance, value);
                }
            }
        }

        private static object ReadValue(XmlNode node, Type type, ReflectorPropertyAttribute attribute, NetReflectorTypeTable table)
        {
            if (attribute.InstanceTypeKey != null || TypeName(type) != null) {
                var typeName = attribute.InstanceTypeKey == null ? null : node.Attributes?[attribute.InstanceTypeKey]?.Value;
                var instanceType = typeName == null ? type : table[typeName]
                    ?? throw new InvalidOperationException("No type is registered for the name " + typeName + ".");
                var instance = Activator.CreateInstance(instanceType);
                ReadMembers((XmlElement)node, instance, table);
                return instance;
            }
            if (type.IsEnum) {
                return Enum.Parse(type, node.InnerText);
            }
            return Convert.ChangeType(node.InnerText, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
        }
    }
}
