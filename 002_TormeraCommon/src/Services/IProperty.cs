using Tormera.Common.Conditions;

namespace Tormera.Common.Services
{
    /// <summary>
    /// Provides a simple property, which unlike normal objects, always provides support for
    /// IRaisesChanged.
    /// </summary>
    /// <remarks>
    /// In the future, this may be deprecated if we decide that all the properties should
    /// become part of the new NHibernate-based data model.
    /// </remarks>    
    public interface IProperty : IRaisesChanged
    {
        /// <summary>
        /// Key names the property. The value can be read or set as a string or as an object.
        /// </summary>
        string Key { get; set; }
        string ValueAsString { get; set; }
        object ValueAsObject { get; set; }
    }
}
