using Newtonsoft.Json.Linq;

namespace Tormera.Common.Metadata
{
    /// <summary>
    /// Metadata provider which provides default values, useful if the site details
    /// are not known or do not have a recognized form. It ensures that the SiteId, StationNumber
    /// and Name are all set. If SiteId or StationNumber is present, but Name is missing, Name is
    /// set to equal "SiteId-StationNumber". Otherwise, SiteId, StationNumber and Name are present
    /// in the initial metadata, they are left unchanged.
    /// Any other metadata values are left unchanged.
    /// Note that this cannot be a true singleton root metadata decorator, because if
    /// any other metadata decorator comes third, the initial metadata will be missing
    /// and the default values will be reinstated.
    /// </summary>
    public class DefaultMetadataProvider : IMetadataProvider
    {
        /// <summary>
        /// Fills any gaps in the metadata with default values.
        /// </summary>
        /// <param name="initialMetadata">Metadata to decorate. Must not be null.</param>
        /// <returns>The given metadata with default values filled in if required</returns>
        public JObject GetUpdatedMetadata(JObject initialMetadata)
        {
            // Keys are only added when missing; an existing null value is kept.
            if (!initialMetadata.ContainsKey("SiteId")) { initialMetadata["SiteId"] = "000000000000"; }
            if (!initialMetadata.ContainsKey("StationNumber")) { initialMetadata["StationNumber"] = "000000000000"; }
            // With both defaults applied, Name becomes "000000000000-000000000000".
            if (!initialMetadata.ContainsKey("Name")) { initialMetadata["Name"] = initialMetadata["SiteId"].Value<string>() + "-" + initialMetadata["StationNumber"].Value<string>(); }
            return initialMetadata;
        }
    }
}
