/*
 * Maps Location as an NHibernate subclass with the SpecialLocation discriminator, lazily proxied
 * through ILocation.
 */
using NHibernate.Mapping.ByCode.Conformist;

namespace Tormera.Common {
    public class LocationMap : SubclassMapping<Location> {
        public LocationMap() {
            DiscriminatorValue((int)StandardLocationType.SpecialLocation);

            Proxy(typeof(ILocation));
        }
    }
}
