using System;

namespace Tormera.Common
{
    /// <summary>
    ///     Allow finding a folder with use of a lookup helper
    /// </summary>
    public class FolderLookup : FolderLookupBase
    {
        private readonly Func<string> _lookup;

        /// <summary>
        ///     Create a lookup based on a folder and helper function
        /// </summary>
        /// <param name="folder">Folder</param>
        /// <param name="lookup">Lookup helper</param>
        public FolderLookup(StandardFolder folder, Func<string> lookup)
        {
            Folder = folder;
            _lookup = lookup;
        }

        /// <summary>
        ///     Find given folder
        /// </summary>
        /// <returns>Path to given folder</returns>
        public override string Lookup()
        {
            // The helper runs on every call, so nothing is cached and any exception from it
            // reaches the caller.
            return _lookup();
        }
    }
}
