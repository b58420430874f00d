using NHibernate.Mapping.ByCode.Conformist;

namespace Tormera.Common.Services
{
    public class IntegerPropertyMap : SubclassMapping<IntegerProperty>
    {
        public IntegerPropertyMap()
        {
            Proxy(typeof(IProperty));
            // Must match the Type column value for integer rows.
            DiscriminatorValue("Integer");
        }
    }
}
