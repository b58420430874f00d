/*
 * Maps StringProperty as an IProperty subclass, proxied as IProperty, whose rows carry "String" in
 * the discriminator column.
 */
using NHibernate.Mapping.ByCode.Conformist;

namespace Tormera.Common.Services
{
    public class StringPropertyMap : SubclassMapping<StringProperty>
    {
        public StringPropertyMap()
        {
            Proxy(typeof(IProperty));
            DiscriminatorValue("String");
        }
    }
}
