/*
 * Holds constant key strings for site-related metadata entries, and each value matches the name of
 * its constant.
 */
namespace Tormera.Common.Metadata
{
    public static class WellKnownMetadataKey
    {
        #region Site-Related Properties

        /// <summary>
        /// Changing any of these string values changes the key under which that metadata is read or
        /// written, while renaming a constant alone changes nothing.
        /// </summary>
        public const string Id = @"Id";
        public const string SiteId = @"SiteId";
        public const string SanitizedSiteId = @"SanitizedSiteId";
        public const string StationNumber = @"StationNumber";
        public const string SanitizedStationNumber = @"SanitizedStationNumber";
        public const string Name = @"Name";
        public const string Errors = @"Errors";
        public const string City = @"City";
        public const string County = @"County";
        public const string State = @"State";
        public const string Directions = @"Directions";
        public const string ChannelCount = @"ChannelCount";
        public const string Description = @"Description";

        #endregion
    }
}
