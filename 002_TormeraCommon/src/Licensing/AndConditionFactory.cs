/*
 * Builds one condition from an XML node's child elements, each parsed by a container factory named
 * after the child's local name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Tormera.Common.Conditions;
using StructureMap;

namespace Tormera.Common.Licensing
{
	internal class AndConditionFactory : IConditionFactory
	{
		private readonly IContainer _container;

		public AndConditionFactory(IContainer container)
		{
			_container = container;
		}

		public ICondition CreateConditionFrom(XmlNode conditionNode, ILicenseManager licenseManager)
		{
			// Child names with no registered factory become SimpleCondition(false) rather than
			// being skipped.
			List<ICondition> conditions = conditionNode.ChildNodes.Cast<XmlElement>()
				.Select(node => new
				{
					node,
					factory = _container.TryGetInstance<IConditionFactory>(node.LocalName)
				})
				.Select(a => a.factory != null
					? a.factory.CreateConditionFrom(a.node, licenseManager)
					: new SimpleCondition(false))
				.ToList();

			ICondition result = null;
			// No children gives null, and a single child is returned unwrapped.
			if (conditions.Count > 0)
				result = conditions.Count > 1
					? new AndCondition(conditions)
					: conditions[0];

			return result;
		}
	}
}
