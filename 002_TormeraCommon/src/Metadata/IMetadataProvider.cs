/*
 * Takes the initial JSON metadata and returns an updated JSON object.
 */
using Newtonsoft.Json.Linq;

namespace Tormera.Common.Metadata
{
    public interface IMetadataProvider
    {
        JObject GetUpdatedMetadata(JObject initialMetadata);
    }
}
