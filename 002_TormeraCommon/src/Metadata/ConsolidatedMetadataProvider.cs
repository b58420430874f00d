/*
 * Runs a chain of metadata providers in order, each receiving the previous one's output, and
 * records any provider's exception as an error entry instead of stopping the chain. The
 * parameterless constructor builds the chain from configuration; the other takes a caller-supplied
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

using Microsoft.Extensions.Configuration;

using Newtonsoft.Json.Linq;

using Tormera.Core;

namespace Tormera.Common.Metadata
{
    public class ConsolidatedMetadataProvider : IMetadataProvider
    {
        private readonly List<IMetadataProvider> _innerProviders = new List<IMetadataProvider>();
        private readonly ILog _logger = LogManager.GetLogger(typeof(ConsolidatedMetadataProvider));

        public ConsolidatedMetadataProvider()
        {
            // The default provider goes first, so the configured command-line providers, in
            // configuration order, receive metadata that already has SiteId, StationNumber and
            // Name.
            _innerProviders.Add(new DefaultMetadataProvider());
            // A missing MetadataProviders section yields no command-line providers rather than a
            // null list.
            var providers = Tormera.Core.Configuration.Current.GetSection("MetadataProviders").Get<IList<string>>() ?? Array.Empty<string>();
            foreach (string command in providers)
            {
                _innerProviders.Add(new CommandLineMetadataProvider(command));
            }
            _logger.Debug($"Created instance with {_innerProviders.Count} inner providers.");
        }

        public ConsolidatedMetadataProvider(IEnumerable<IMetadataProvider> innerProviders)
        {
            // Only the given providers are used; no default provider is added here.
            _innerProviders = innerProviders.ToList();
        }

        public JObject GetUpdatedMetadata(JObject initialMetadata)
        {
            JObject finalMetadata = initialMetadata;
            foreach (IMetadataProvider provider in _innerProviders)
            {
                try
                {
                    _logger.Debug($"Querying metadata provider {provider}");
                    finalMetadata = provider.GetUpdatedMetadata(finalMetadata);
                }
                catch (Exception ex)
                {
                    // After a failure, finalMetadata keeps the last successful result with the
                    // error appended, and later providers continue from it; an existing Errors
                    // entry must be a JSON array for the cast below.
                    if (!finalMetadata.ContainsKey("Errors"))
                    {
                        finalMetadata["Errors"] = new JArray();
                    }

                    JArray errors = (JArray) finalMetadata["Errors"];
                    var error = new MetadataError
                    {
                        Source = "ConsolidatedMetadataProvider",
                        ErrorId = "ProcessException",
                        Level = StatusLevel.Error,
                        Parameters = new object[] { ex.Message }
                    };
                    errors.Add(JToken.FromObject(error));
                }
            }
            return finalMetadata;
        }
    }
}
