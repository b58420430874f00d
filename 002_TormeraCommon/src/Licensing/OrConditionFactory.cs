/*
 * Builds an OR condition from the node's child elements. Each child's local name selects a named
 * factory, and an unknown name becomes a constant false. One child yields that child's condition
 * alone, several yield an OrCondition, and none yields null.
 */
using System.Linq;
using System.Xml;
using Tormera.Common.Conditions;
using StructureMap;

namespace Tormera.Common.Licensing
{
    internal class OrConditionFactory : IConditionFactory
    {
        private readonly IContainer _container;
        public OrConditionFactory(IContainer container)
        {
            _container = container;
        }

        public ICondition? CreateConditionFrom(XmlNode conditionNode, ILicenseManager licenseManager)
        {
            // Every child node must be an XmlElement. Text or comment nodes make Cast throw
            // InvalidCastException.
            var elementList = conditionNode.ChildNodes.Cast<XmlElement>().Select(node => new { node, factory = _container.TryGetInstance<IConditionFactory>(node.LocalName) });
            var conditionList = elementList.Select(a => a.factory == null ? new SimpleCondition(false) : a.factory.CreateConditionFrom(a.node, licenseManager)).ToList();

            ICondition? condition = null;
            if (conditionList.Count > 0)
            {
                condition = (conditionList.Count > 1) ? new OrCondition(conditionList) : conditionList[0];
            }
            return condition;
        }
    }
}
