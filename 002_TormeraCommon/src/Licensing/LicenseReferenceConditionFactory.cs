/*
 * Builds a license-reference condition named by the XML node's inner content.
 */
using System.Xml;
using Tormera.Common.Conditions;

namespace Tormera.Common.Licensing
{
    internal class LicenseReferenceConditionFactory : IConditionFactory
    {
        public ICondition CreateConditionFrom(XmlNode conditionNode, ILicenseManager licenseManager)
        {
            return new LicenseReferenceCondition(licenseManager) { Name = conditionNode.InnerXml };
        }
    }
}
