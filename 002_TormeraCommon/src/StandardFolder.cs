namespace Tormera.Common
{
    /// <summary>
    /// The <see cref="StandardFolder"/> enumeration provides codes for several
    /// special folders on most platforms.  The folders may not actually defined
    /// on any given platform, in which case, querying for the path should return
    /// an error code.
    /// </summary>
    public enum StandardFolder
    {
        /// <summary>
        /// The code for no standard folder, and also a default value.  If
        /// a function is passed this code, it should always return an error.
        /// </summary>
        None,

        /// <summary>
        /// A code for the folder containing the assembly.  A method should be
        /// provided on every platform for retrieving the path of the executing
        /// assembly, but it may not exist on all platforms.
        /// </summary>
        ApplicationAssemblyPath,

        /// <summary>
        /// A code for which retrieves the path to a folder for storing application data.
        /// </summary>
        /// <remarks>For reference, see Microsoft's explanation of <see cref="F:System.Environment.SpecialFolder.ApplicationData"/></remarks>
        ApplicationDataPath,

        /// <summary>
        /// A code for which retrieves the path to a folder containing user information that should
        /// be accessible by any user.
        /// </summary>
        /// <remarks>This overlaps/redundantly defines "CommonApplicationData"
        /// (which means: C:\ProgramData, or no Microsoft Windows equivalent), so may later be removed.</remarks>
        SystemUserPath,

        /// <summary>
        /// Code for a system-wide folder.
        /// </summary>
        SystemPath,

        /// <summary>
        /// A code for which retrieves the path to a folder containing licenses (not user-specific).
        /// </summary>
        SystemLicensePath,

        /// <summary>
        /// A code for which retrieves the path to a folder containing user licenses.
        /// </summary>
        UserLicensePath,

        /// <summary>
        /// Retrieves a qualified path where all site-specific data may be stored.
        /// For Tormera, this should include Applications, Device Firmware, Reporting
        /// information, and site output databases.
        /// </summary>
        SiteDataRootPath,

        /// <summary>
        /// Indicates the path to a location on the disk where non-channel-specific
        /// data is stored.  For Tormera, this path also is used for
        /// non-channel specific log files and site/channel information storage.
        /// </summary>
        ManuallyCollectedDataPath,

        /// <summary>
        /// Indicates the path to a location on the disk where channel-specific
        /// data is stored.  For Tormera, this includes site and channel status
        /// loggings and automatic channel data files.
        /// </summary>
        AutomaticallyCollectedDataPath,

        /// <summary>
        /// The path where the device firmware files should be stored.
        /// </summary>
        DeviceFirmwarePath
    }
}
