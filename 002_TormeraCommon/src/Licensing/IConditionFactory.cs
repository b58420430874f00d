/*
 * Builds a condition from an XML node and has the license manager available while doing so.
 */
using System.Xml;
using Tormera.Common.Conditions;

namespace Tormera.Common.Licensing
{
    public interface IConditionFactory
    {
        ICondition CreateConditionFrom(XmlNode conditionNode, ILicenseManager licenseManager);
    }
}
