/*
 * Error entry that metadata providers serialize into a metadata object's "Errors" array.
 */
namespace Tormera.Common.Metadata
{
    public class MetadataError
    {
        public string Source { get; set; }

        public StatusLevel Level { get; set; }

        public string ErrorId { get; set; }

        public object[] Parameters { get; set; }
    }
}
