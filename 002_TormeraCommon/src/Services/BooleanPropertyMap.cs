using NHibernate.Mapping.ByCode.Conformist;

namespace Tormera.Common.Services
{
    public class BooleanPropertyMap : SubclassMapping<BooleanProperty>
    {
        public BooleanPropertyMap()
        {
            Proxy(typeof(IProperty));
            // Must match the Type column value for boolean rows.
            DiscriminatorValue("Boolean");
        }
    }
}
