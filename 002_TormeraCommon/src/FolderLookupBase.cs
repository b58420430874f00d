namespace Tormera.Common
{
    /// <summary>
    /// Class containing a helper function for looking up a given StandardFolder
    /// </summary>
    public abstract class FolderLookupBase
    {
        /// <summary>
        /// The folder that is looked up
        /// </summary>
        public StandardFolder Folder { get; protected set; }

        /// <summary>
        /// Find given folder
        /// </summary>
        /// <returns>Path to given folder</returns>
        public abstract string Lookup();

        /// <summary>
        /// Returns a textual presentation of this object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string path = "Undefined / Error";
            try
            {
                // Lookup may throw. It is swallowed so ToString stays usable in logs and the
                // debugger, and the placeholder text is shown instead.
                path = Lookup();
            }
            catch { }

            return $"{{FolderLookupBase: StandardFolder={Folder}, Path={path}}}";
        }
    }
}
