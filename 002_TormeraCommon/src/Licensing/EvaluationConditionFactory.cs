/*
 * Parses an evaluation-period condition from a node whose inner XML is a TimeSpan and which
 * carries a Key attribute.
 */
using System;
using System.Xml;
using Tormera.Common.Conditions;
using StructureMap;

namespace Tormera.Common.Licensing
{
	internal class EvaluationConditionFactory : ConditionFactoryBase
	{
		public EvaluationConditionFactory(IContainer container) : base(container)
		{
		}

		protected override ICondition ParseNodeXml(XmlNode conditionNode, ILicenseManager licenseManager)
		{
			TimeSpan duration;
			// Inner XML "30.00:00:00" gives a 30-day Duration. An unparsable span or a missing Key
			// returns null, which the base class turns into SimpleCondition(false).
			if (TimeSpan.TryParse(conditionNode.InnerXml, out duration) && conditionNode.Attributes != null)
			{
				XmlAttribute attribute = conditionNode.Attributes["Key"];
				if (attribute != null)
				{
					string keyValue = attribute.InnerText;
					EvaluationCondition condition = Container.GetInstance<EvaluationCondition>();
					condition.Duration = duration;
					condition.Key = keyValue;
					return condition;
				}
			}
			return null;
		}
	}
}
