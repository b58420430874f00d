using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Tormera.Common.Services
{
    /// <summary>
    /// Property service held in memory only (defaults, designer data). Enumeration gives a fresh
    /// property per key, in the order the keys were first set.
    /// </summary>
    public class InMemoryPropertyService : SimpleMemoryContext, IPropertyService
    {
        private readonly List<string> _keys = new List<string>();

        public new void SetValue(string parameterName, object theValue)
        {
            if (!_keys.Contains(parameterName)) _keys.Add(parameterName);
            base.SetValue(parameterName, theValue);
        }

        public void SetDefaultValue(string key, object theValue)
        {
            if (!_keys.Contains(key)) SetValue(key, theValue);
        }

        public IEnumerator<IProperty> GetEnumerator()
        {
            return _keys.Select(key => GetValue(key).AsPropertyNamed(key)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
