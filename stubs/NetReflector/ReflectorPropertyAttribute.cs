// Stands in for Exortech.NetReflector.ReflectorPropertyAttribute (third-party NetReflector, not served here):
// marks a property or field written as a child element; InstanceTypeKey names the XML attribute holding
// the [ReflectorType] name of an interface-typed value.
using System;

namespace Exortech.NetReflector
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ReflectorPropertyAttribute : Attribute
    {
        public ReflectorPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool Required { get; set; } = true;

        public string InstanceTypeKey { get; set; }
    }
}
