/*
 * Builds a condition from a module XML node. Child elements are first combined through the AND
 * factory. Then each attribute whose local name maps to a named IConditionFactory in the container
 * replaces that result, so the last matching attribute wins and the AND result is discarded. If
 * nothing is produced, the result falls back to a constant.
 */
using System.Xml;
using log4net;
using Tormera.Common.Conditions;
using StructureMap;

namespace Tormera.Common.Licensing
{
    public class ModuleConditionFactory : IConditionFactory
    {
        private readonly IContainer _container;
        private readonly ILog _logger = LogManager.GetLogger(typeof(ModuleConditionFactory));

        public ModuleConditionFactory(IContainer container)
        {
            _container = container;
        }

        public ICondition CreateConditionFrom(XmlNode conditionNode, ILicenseManager licenseManager)
        {
            // Create an AND Condition to handle nested conditions.
            ICondition? condition = new AndConditionFactory(_container).CreateConditionFrom(conditionNode, licenseManager);

            if (conditionNode.Attributes != null)
            {
                foreach (XmlNode attribute in conditionNode.Attributes)
                {
                    var factory = _container.TryGetInstance<IConditionFactory>(attribute.LocalName);
                    if (factory != null)
                    {
                        condition = factory.CreateConditionFrom(attribute, licenseManager);
                    }
                    else
                    {
                        _logger.DebugFormat("Unable to locate a license condition of type {0}", attribute.LocalName);
                    }
                }
            }

            // The fallback is true when the node has no children and false when it does.
            return condition ?? new SimpleCondition(!conditionNode.HasChildNodes);
        }
    }
}
