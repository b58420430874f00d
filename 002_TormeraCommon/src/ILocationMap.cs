/*
 * Maps the ILocation type to the Location table for NHibernate, with a database-generated identity
 * key and five plain columns.
 */
using NHibernate.Mapping.ByCode.Conformist;

namespace Tormera.Common
{
    public class ILocationMap : ClassMapping<ILocation>
    {
        public ILocationMap()
        {
            Table("Location");
            Id(x => x.Id, x => { x.Generator(NHibernate.Mapping.ByCode.Generators.Identity); });
            // Rows record their concrete location type in the LocationType column.
            Discriminator(x => x.Column(c => c.Name("LocationType")));

            Property(x => x.City);
            Property(x => x.County);
            Property(x => x.State);
            Property(x => x.Latitude);
            Property(x => x.Longitude);
        }
    }
}
