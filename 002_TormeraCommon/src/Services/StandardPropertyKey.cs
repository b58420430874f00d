/*
 * Holds constant keys for the standard properties, some of which are dotted names.
 */
namespace Tormera.Common.Services
{
    public static class StandardPropertyKey
    {
        #region Strings

        public const string Speed = @"Speed";
        public const string Length = @"Length";
        public const string Weight = @"Weight";
        public const string ReportingBanner = @"Reporting.BannerImagePath";
        public const string ArchiveFolder = @"ArchiveFolder";
        /// <summary>
        /// The ".Core" suffix keeps this key distinct from WellKnownDataPropertyKey.SchemaVersion,
        /// which ends in ".Data", so the two never collide.
        /// </summary>
        public const string SchemaVersion = @"SchemaVersion.Core";
        /// <summary>
        /// Unlike most keys here, its string value differs from the name of the constant.
        /// </summary>
        public const string MostRecentLogEntryIdPropertyName = @"MostRecentSystemLogId";
        #endregion
    }
}
