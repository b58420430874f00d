// Stands in for Exortech.NetReflector.ReflectorTypeAttribute (third-party NetReflector, not served here):
// names the XML element of a serializable class.
using System;

namespace Exortech.NetReflector
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ReflectorTypeAttribute : Attribute
    {
        public ReflectorTypeAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
