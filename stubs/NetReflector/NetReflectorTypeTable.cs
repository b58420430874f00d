// Stands in for Exortech.NetReflector.NetReflectorTypeTable (third-party NetReflector, not served here):
// the [ReflectorType] names of the types found in the added assemblies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Exortech.NetReflector
{
    public class NetReflectorTypeTable
    {
        private readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        public void Add(Assembly assembly)
        {
            Type[] types;
            try {
                types = assembly.GetTypes();
            } catch (ReflectionTypeLoadException e) {
                // Types whose dependencies cannot load (e.g. WPF under Mono) are skipped.
                types = e.Types.Where(t => t != null).ToArray();
            }
            foreach (var type in types) {
                var attribute = type.GetCustomAttribute<ReflectorTypeAttribute>();
                if (attribute != null) {
                    _types[attribute.Name] = type;
                }
            }
        }

        internal Type this[string name] => _types.TryGetValue(name, out var type) ? type : null;
    }
}
