using System.IO;
using log4net;

namespace Tormera.Common
{
    /// <summary>
    /// Simple class to return an absolute path based on a relative path
    /// </summary>
    public class RelativePath
    {
        private readonly FolderLookupBase _relativeTo;
        private readonly ILog _logger = LogManager.GetLogger(typeof(RelativePath));

        /// <summary>
        /// Initializes a new instance of the <see cref="RelativePath"/> class.
        /// </summary>
        /// <param name="relativeTo">The object that can be polled for an absolute path.</param>
        public RelativePath(FolderLookupBase relativeTo)
        {
            _relativeTo = relativeTo;
        }

        /// <summary>
        /// Gets the absolute path given a parameter that may or may not be a relative path.
        /// </summary>
        /// <param name="path">The relative path.</param>
        /// <returns>System.String.</returns>
        public string GetAbsolutePath(string path)
        {
            var retVal = path;
            try
            {
                // A rooted path is returned exactly as given, without normalization. A relative
                // one is combined with the lookup folder and normalized, e.g. "C:\Data" with
                // "..\Logs\a.txt" gives "C:\Logs\a.txt".
                if (!Path.IsPathRooted(path))
                {
                    retVal = Path.GetFullPath(Path.Combine(_relativeTo.Lookup(), path));
                }
            }
            catch (System.Exception)
            {
                // The lookup's text form cannot throw, so the message is logged and the bare throw
                // keeps the original exception and stack.
                _logger.ErrorFormat("Unable to calculate absolute path. path:\"{0}\", relativeTo:\"{1}\"", path, _relativeTo);
                throw;
            }
            return retVal;
        }
    }
}
