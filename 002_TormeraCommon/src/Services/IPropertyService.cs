using System.Collections.Generic;

namespace Tormera.Common.Services
{
    /// <summary>
    /// The application's property store: named values with defaults, enumerable as properties.
    /// </summary>
    public interface IPropertyService : IPropertySet, IEnumerable<IProperty>
    {
    }
}
