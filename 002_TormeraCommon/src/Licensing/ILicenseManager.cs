/*
 * Looks up named license conditions, their expirations and typed properties, shows a license view
 * and supports validation; the internal interface adds the registration of conditions and
 * properties.
 */
using System;
using Tormera.Common.Conditions;
using Tormera.Common.Services;

namespace Tormera.Common.Licensing
{
    public interface ILicenseManager : ICanValidate
    {
        ICondition GetLicenseCondition( string named );
        DateTime GetExpirationForCondition( string named );
        /// <summary>
        /// Because of the class constraint, the result is a reference type that can be null.
        /// </summary>
        TType GetLicenseProperty<TType>(string named) where TType : class, IProperty;
        void ShowLicenseView(string moduleName);
        string PartNumber { get; }
        bool ConditionExists(string named);

    }

    /// <summary>
    /// Because this interface is internal, adding conditions and properties through it is limited
    /// to this assembly.
    /// </summary>
    internal interface ILicenseManagerInternal
    {
        void AddLicenseCondition(string name, ICondition condition);
        void AddLicenseProperty(IProperty property);
    }
}
