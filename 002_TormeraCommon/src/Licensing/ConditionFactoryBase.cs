/*
 * Base for condition factories that parse a single XML node. It rejects a null node and replaces a
 * null parse result with SimpleCondition(false), so callers of CreateConditionFrom never receive
 * null.
 */
using System;
using System.Xml;
using Tormera.Common.Conditions;
using StructureMap;

namespace Tormera.Common.Licensing
{
	internal abstract class ConditionFactoryBase : IConditionFactory
	{
		protected readonly IContainer Container;

		protected ConditionFactoryBase(IContainer container)
		{
			Container = container;
		}

		#region IConditionFactory Members

		public ICondition CreateConditionFrom(XmlNode conditionNode, ILicenseManager licenseManager)
		{
			if (conditionNode == null)
			{
				throw new ArgumentNullException("conditionNode", ConditionResources.CannotCreateConditionFromNullNode);
			}
			return ParseNodeXml(conditionNode, licenseManager) ?? new SimpleCondition(false);
		}

		#endregion

		/// <summary>
		/// Return null when the node cannot be parsed.
		/// </summary>
		protected abstract ICondition ParseNodeXml(XmlNode conditionNode, ILicenseManager licenseManager);
	}
}
