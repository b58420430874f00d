/*
 * Maps IProperty to the Properties table with NHibernate. The Key string is the id and is supplied
 * by the application, not generated; the Type column holds each subclass's discriminator, and
 * ValueAsString is stored in Value.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Tormera.Common.Services
{
    public class PropertyMap : ClassMapping<IProperty>
    {
        public PropertyMap()
        {
            // Updates write only the columns whose values changed.
            DynamicUpdate(true);
            Table("Properties");
            Id(x => x.Key, map =>
            {
                map.Column("Key");
                map.Type<NHibernate.Type.StringType>();
                map.Generator(Generators.Assigned);
            });

            Discriminator(map =>
            {
                map.Column("Type");
                map.Type<NHibernate.Type.StringType>();
            });

            Property(x => x.ValueAsString, map =>
            {
                map.Column("Value");
                map.Type<NHibernate.Type.StringType>();
            });
        }
    }
}
