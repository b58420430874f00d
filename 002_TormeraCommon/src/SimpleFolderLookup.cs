using System;

namespace Tormera.Common
{
    /// <summary>
    /// Class to provide a simple way to have a folder setting
    /// </summary>
    public class SimpleFolderLookup : FolderLookupBase
    {
        private readonly Func<string> _readSetting;
        private readonly Action<string> _setSetting;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleFolderLookup"/> class.
        /// </summary>
        /// <param name="applicationDataPath">The application data path.</param>
        /// <param name="read">Function to read the setting, when <see cref="Lookup"/> is called.</param>
        /// <param name="update">Function to set the setting, when <see cref="Update"/> is called.</param>
        public SimpleFolderLookup(StandardFolder applicationDataPath, Func<string> read, Action<string> update)
        {
            // The delegates run on every Lookup or Update call and nothing is cached, so Lookup
            // always reflects the current setting.
            Folder = applicationDataPath;
            _readSetting = read;
            _setSetting = update;
        }

        /// <summary>
        /// Looks up the value of the setting.
        /// </summary>
        /// <returns>The current value of the setting.</returns>
        public override string Lookup()
        {
            return _readSetting();
        }

        /// <summary>
        /// Updates the setting to use the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public void Update(string value)
        {
            _setSetting(value);
        }
    }
}
