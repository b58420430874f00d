/*
 * Parses an expiry condition from a node whose text is a date, read by DateTime.TryParse in the
 * current culture.
 */
using System;
using System.Xml;
using Tormera.Common.Conditions;
using StructureMap;

namespace Tormera.Common.Licensing
{
	internal class ExpirationConditionFactory : ConditionFactoryBase
	{
		public ExpirationConditionFactory(IContainer container) : base(container)
		{
		}

		protected override ICondition ParseNodeXml(XmlNode conditionNode, ILicenseManager licenseManager)
		{
			DateTime expirationDate;
			// ITimeUpdate is null when none is registered, and unparsable text gives
			// SimpleCondition(false).
			return DateTime.TryParse(conditionNode.InnerText, out expirationDate) ? new ExpireAtCondition(Container.TryGetInstance<ITimeUpdate>(), expirationDate) : new SimpleCondition(false);
		}
	}
}
