using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using log4net;

namespace Tormera.Common
{
    /// <summary>
    /// Instance members serve callers that depend on IPathUtility. GetExtensionLowerCase is static
    /// and can be called without an instance.
    /// </summary>
    public class PathUtility : IPathUtility
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(PathUtility));

        /// <summary>
        /// Converts the specified filename to all lowercase (if it has a valid extension) and returns it.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>System.String.</returns>
        public static string GetExtensionLowerCase(string filename)
        {
            // The extension keeps its leading dot, so "Report.TXT" gives ".TXT", which is lowered
            // to ".txt". An empty result, when there is no extension, is returned unchanged.
            var retVal = Path.GetExtension(filename);
            if (!string.IsNullOrEmpty(retVal))
                retVal = retVal.ToLowerInvariant();
            return retVal;
        }

        /// <summary>
        /// If necessary, creates a directory from the specified filename
        /// </summary>
        /// <param name="filename">The filename to strip the path from for directory creation.</param>
        public void IfNecessaryCreateDirectoryFromFilename(string filename)
        {
            ValidateParameter.IsNotNull(() => filename);
            var sourceDirectory = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(filename)));
            if (!sourceDirectory.Exists)
            {
                Logger.DebugFormat("Creating Directory: {0}", sourceDirectory);
                // Create also makes any missing parent folders, so one call covers a path several
                // levels deep.
                sourceDirectory.Create();
            }
        }

        /// <summary>
        /// Enumerates the files.
        /// </summary>
        /// <param name="path">The relative or absolute path to search.</param>
        /// <param name="searchPattern">A search string, such as "*.txt".</param>
        /// <param name="searchOption">A search option that specifies whether to search child directories.</param>
        /// <returns>A <see cref="IEnumerable{T}"/> collection of file/folder absolute paths.</returns>
        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption)
        {
            // Only files are returned, never folders. The Select runs lazily, so each full path is
            // produced as the caller iterates.
            return
                new DirectoryInfo(path)
                    .EnumerateFiles(searchPattern, searchOption)
                    .Select(s => s.FullName);
        }

        /// <summary>
        /// Shell API that shortens a path with an ellipsis so it fits a character count.
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, EntryPoint = "PathCompactPathExW")]
        private static extern bool PathCompactPathExW(
            [Out] StringBuilder pszOut,
            string szPath,
            int cchMax,
            int dwFlags);

        /// <summary>
        /// Compact a path down to the specified length (in characters).
        /// </summary>
        /// <param name="path">The Windows path to compact.</param>
        /// <param name="maximumLength">Maximum length of the path (in characters).</param>
        /// <returns>The compacted path.</returns>
        public string CompactPathToLength(string path, int maximumLength)
        {
            // cchMax counts the terminating null, so at most maximumLength - 1 characters come
            // back. For example, 20 gives up to 19. The API's return value is not checked.
            var outputString = new StringBuilder(maximumLength);
            PathCompactPathExW(outputString, path, maximumLength, 0);
            return outputString.ToString();
        }
    }
}
