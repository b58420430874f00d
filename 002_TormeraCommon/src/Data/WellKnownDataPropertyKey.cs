/*
 * Holds a shared constant key for the data schema version property.
 */
namespace Tormera.Common.Data
{
    public static class WellKnownDataPropertyKey
    {
        public const string SchemaVersion = @"SchemaVersion.Data";
    }
}
