using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using Tormera.Core.IO;

namespace Tormera.Common
{
    /// <summary>
    ///     Provides utility functions for working with files
    /// </summary>
    public class FileUtility : IFileUtility
    {
        /// <summary>
        /// A null lookup falls back to the application-wide folder lookup, so callers only pass one
        /// to redirect standard folders.
        /// </summary>
        public FileUtility(IStandardFolderLookup folderLookup = null)
        {
            _standardFolderLookup = folderLookup ?? StandardFolderLookup.GetApplicationFolderLookup();
        }

        // The directory separator character as a format culture invariant string.
        private static readonly string DirectorySeparatorCharacterAsString =
            Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Caps the numbered-copy search in GetUniquePath. Candidates run from 2 to 999, and then
        /// the final Exists check throws.
        /// </summary>
        private const int MaximumNumberOfCopies = 1000;
        private readonly IStandardFolderLookup _standardFolderLookup;
        private readonly ILog _logger = LogManager.GetLogger(typeof(FileUtility));
        private readonly IPathUtility _pathUtility = new PathUtility();

        /// <summary>
        /// Relative paths resolve against ApplicationDataPath.
        /// </summary>
        public bool Exists(string path)
        {
            return Exists(path, StandardFolder.ApplicationDataPath);
        }

        /// <summary>
        /// True if either a file or a directory exists at the resolved path. Rooted paths are
        /// checked as given.
        /// </summary>
        public bool Exists(string path, StandardFolder basedOn)
        {
            string absolutePath = GetAbsolutePath(path, basedOn);
            var fs = new FileSystem();

            // NB: Path can refer to non-existent files in an existing directory, or non-existent directories
            return fs.GetFile(new FilePath(absolutePath)).Exists ||
                fs.GetDirectory(new DirectoryPath(absolutePath)).Exists;
        }

        /// <summary>
        ///     Gets the relative path to the specified file.
        /// </summary>
        /// <example>
        ///     GetRelativePathToFile( @"c:\foo\bar.txt", @"H:\baz\bar.txt" ) == @"c:\foo\bar.txt"
        ///     GetRelativePathToFile( @"c:\foo\bar.txt", @"c:\foo\qux.txt" ) == @".\bar.txt"
        ///     GetRelativePathToFile( @"c:\foo\bar.txt", @"c:\qux\baz.txt" ) == @"..\foo\bar.txt"
        /// </example>
        /// <see cref="GetRelativePathInternal" />
        public string GetRelativePathToFile(string path, string relativeToFile)
        {
            return GetRelativePathInternal(path, relativeToFile);
        }

        /// <summary>
        ///     Gets the relative path to the specified folder.
        /// </summary>
        /// <example>
        ///     GetRelativePathToFolder( @"c:\foo\bar.txt", @"H:\baz\" ) == @"c:\foo\bar.txt"
        ///     GetRelativePathToFolder( @"c:\foo\bar.txt", @"c:\foo\" ) == @".\bar.txt"
        ///     GetRelativePathToFolder( @"c:\foo\bar.txt", @"c:\qux\" ) == @"..\foo\bar.txt"
        /// </example>
        /// <see cref="GetRelativePathInternal" />
        public string GetRelativePathToFolder(string path, string relativeToFolder)
        {
            // This check must come before the append. Appending to null would give a bare
            // separator, which would then pass the null check in GetRelativePathInternal.
            if (null == relativeToFolder)
            {
                throw new ArgumentNullException("relativeToFolder", Properties.Resources.RelativePathNull);
            }

            // The folder argument does not have a trailing slash; an empty folder stays empty, so the
            // path comes back unchanged.
            if (relativeToFolder.Length > 0 && !relativeToFolder.EndsWith(DirectorySeparatorCharacterAsString, StringComparison.Ordinal))
                relativeToFolder += DirectorySeparatorCharacterAsString;

            // The trailing separator makes GetRelativePathInternal treat the argument as a folder
            // instead of taking its directory name.
            return GetRelativePathInternal(path, relativeToFolder);
        }

        /// <summary>
        /// A relativeTo that ends with a separator is a folder; otherwise its directory is used.
        /// Example: c:\foo\bar.txt against c:\qux\baz.txt has no common directory and one remaining
        /// one, so the result is ..\foo\bar.txt.
        /// </summary>
        private static string GetRelativePathInternal(string path, string relativeTo)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path", Properties.Resources.PathNull);
            }

            if (null == relativeTo)
            {
                throw new ArgumentNullException("relativeTo", Properties.Resources.RelativePathNull);
            }

            // Null has already thrown, so only an empty string gets here, and the path is returned
            // unchanged.
            if (string.IsNullOrEmpty(relativeTo))
            {
                return path;
            }

            // If the "relativeTo" specifies a file, then get the directory of the specified file
            if (!relativeTo.EndsWith(DirectorySeparatorCharacterAsString, StringComparison.Ordinal))
            {
                string relativeToFile = relativeTo;
                relativeTo = Path.GetDirectoryName(relativeTo);
                // A bare file name such as bar.txt has no directory to be relative to.
                if (string.IsNullOrEmpty(relativeTo))
                {
                    throw new InvalidOperationException("The directory name for " + relativeToFile +
                                                        " cannot be resolved to a valid path.");
                }
            }

            // If one path is relative and the other is not. Return the absolute path because it is the only option.
            if (Path.IsPathRooted(path) != Path.IsPathRooted(relativeTo))
            {
                return path;
            }

            // If the roots are different, then return the absolute path
            // E.g. A path using one hard drive and the other is a network drive
            var root = Path.GetPathRoot(path);
            // Compared without case, so c:\ and C:\ count as the same drive.
            if (!string.Equals(root, Path.GetPathRoot(relativeTo), StringComparison.OrdinalIgnoreCase))
            {
                return path;
            }

            // strip out the roots: "C:\foo" -> "foo" (for amlost every case)
            // Only a handfull of paths are allowed to have a null root path. \\UNC and \my\network\file are examples.
            char[] splitChars = { Path.DirectorySeparatorChar };
            string[] pathArray;
            string[] relativeToArray;

            if (!string.IsNullOrEmpty(root))
            {
                // With root C:\, Substring(2) keeps the leading separator. That gives an empty
                // first entry, which RemoveEmptyEntries drops, so \foo\bar.txt becomes [foo,
                // bar.txt].
                pathArray = path.Substring(root.Length - 1)
                    .Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                relativeToArray = relativeTo.Substring(root.Length - 1)
                    .Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                // Here both roots are empty, so neither path is rooted and the whole strings are
                // split.
                pathArray = path.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                relativeToArray = relativeTo.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
            }

            int count = 0;
            int commonLength = 0;

            // Count the number of common directories in both path arrays
            while (count < relativeToArray.Length && commonLength < pathArray.Length)
            {
                if (!string.Equals(pathArray[commonLength], relativeToArray[count],
                    StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }

                count++;
                commonLength++;
            }

            var sb = new StringBuilder();

            // For each remaining directory in the relativeToArray append a "up dir" path (..\)
            for (int i = count; i < relativeToArray.Length; i++)
            {
                // One parent step for each relativeTo directory beyond the common prefix.
                sb.Append("..");
                sb.Append(Path.DirectorySeparatorChar);
            }

            // If we cannot create a path between the file and the other file
            if (sb.Length == 0)
            {
                // When no parent step is needed, the result starts with the current directory.
                // Example: c:\foo\bar.txt against c:\foo\ gives .\bar.txt.
                sb.Append('.');
                sb.Append(Path.DirectorySeparatorChar); // Use the current directory
            }

            // create the common length
            string relPath = sb.ToString();

            // Append the all remaining uncommon directories (foo\remaining)
            relPath += string.Join(DirectorySeparatorCharacterAsString, pathArray, commonLength,
                pathArray.Length - commonLength);

            // Split dropped any trailing separator, so it is restored to keep a folder path marked
            // as a folder.
            if (path.EndsWith(DirectorySeparatorCharacterAsString, StringComparison.Ordinal) && !relPath.EndsWith(DirectorySeparatorCharacterAsString, StringComparison.Ordinal)
            ) // keep it consistent
            {
                relPath += Path.DirectorySeparatorChar;
            }

            return relPath;
        }

        /// <summary>
        ///     Resolve the given path referenced to given folder into a relative path
        /// </summary>
        /// <param name="path">Path (either as file or folder), possibly full path</param>
        /// <param name="relativeTo">Standard folder path</param>
        /// <returns>Path referenced relative to the given folder</returns>
        public string GetRelativePath(string path, StandardFolder relativeTo)
        {
            return GetRelativePath(path, relativeTo, _standardFolderLookup);
        }

        /// <summary>
        /// The lookup is a parameter so a different folder lookup can be supplied than the one held
        /// by the instance.
        /// </summary>
        internal string GetRelativePath(string path, StandardFolder relativeTo, IStandardFolderLookup lookup)
        {
            ValidateParameter.IsNotNull(() => path, null);

            string relativeToPath = lookup.GetStandardFolderPath(relativeTo);

            return GetRelativePathToFolder(path, relativeToPath);
        }

        /// <summary>
        ///     Gets a unique path from the given path.
        /// </summary>
        /// <param name="namePrefix">The name of the file (w/o the extension).</param>
        /// <param name="nameSuffix">The extension of the file.</param>
        /// <returns>An unique path tha does not exist yet.</returns>
        public string GetUniquePath(string namePrefix, string nameSuffix)
        {
            // Existence is tested through Exists, so a relative name resolves against
            // ApplicationDataPath. The returned name is still the unresolved one.
            string fileName = namePrefix + nameSuffix;

            if (Exists(fileName))
            {
                int number = 2;
                bool keepSearching;

                do
                {
                    fileName = namePrefix + string.Format(CultureInfo.CurrentCulture, Properties.Resources.CopyString, number) + nameSuffix;
                    number++;
                    keepSearching = Exists(fileName) && number < MaximumNumberOfCopies;
                } while (keepSearching);
            }

            // Reached with an existing name only when all candidates up to 999 are taken.
            if (Exists(fileName))
            {
                throw new IOException(Properties.Resources.NoUniqueFileName);
            }

            return fileName;
        }

        /// <summary>
        ///     Gets a unique path from the given path.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>An unique path tha does not exist yet.</returns>
        public string GetUniquePath(string filename)
        {
            // The extension includes its period, so report.txt splits into report and .txt. A name
            // without an extension keeps the whole name and gets an empty suffix.
            string extension = Path.GetExtension(filename);
            int extensionLength = string.IsNullOrEmpty(extension) ? 0 : extension.Length;
            string namePart = filename.Substring(0, filename.Length - extensionLength);

            return GetUniquePath(namePrefix: namePart, nameSuffix: extension);
        }

        /// <summary>
        ///     Gets the absolute path from the given relative path and resolves it to a standard folder
        /// </summary>
        /// <param name="path">The relative path.</param>
        /// <param name="relativeTo">The standard folder for resolving the path.</param>
        /// <returns>The absolute path</returns>
        public string GetAbsolutePath(string path, StandardFolder relativeTo)
        {
            // A rooted path is returned without consulting the folder lookup.
            return Path.IsPathRooted(path) ? path : GetAbsolutePath(path, relativeTo, _standardFolderLookup);
        }

        internal string GetAbsolutePath(string path, StandardFolder relativeTo, IStandardFolderLookup lookup)
        {
            string relativeToPath = lookup.GetStandardFolderPath(relativeTo);
            // A standard folder that is itself relative is anchored under ApplicationDataPath.
            if (!Path.IsPathRooted(relativeToPath))
            {
                relativeToPath = Path.Combine(lookup.GetStandardFolderPath(StandardFolder.ApplicationDataPath),
                    relativeToPath);
            }

            return GetAbsolutePath(path, relativeToPath);
        }

        /// <summary>
        ///     Gets the absolute path from the given relative path.
        /// </summary>
        /// <param name="path">The relative path.</param>
        /// <param name="relativeTo">The relative path to resolve against.</param>
        /// <returns>The absolute path</returns>
        public string GetAbsolutePath(string path, string relativeTo)
        {
            string absolutePath = path;
            try
            {
                // A null or rooted path is returned unchanged. GetFullPath collapses parent
                // segments, so c:\data with ..\x.txt becomes c:\x.txt.
                if (path is not null && !Path.IsPathRooted(path))
                {
                    absolutePath = Path.GetFullPath(Path.Combine(relativeTo, path));
                }
            }
            catch (Exception)
            {
                _logger.ErrorFormat("Unable to calculate absolute path. path:\"{0}\", relativeTo:\"{1}\"",
                    path,
                    relativeTo);
                // Rethrown after logging, so callers still see the original exception and stack.
                throw;
            }

            return absolutePath;
        }

        /// <summary>
        ///     Check for files in use
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool FileInUse(string path)
        {
            try
            {
                // Any IOException counts as in use. A missing file raises an IOException subclass
                // too, so it also reports true.
                using (new FileStream(path, FileMode.Open))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                _logger.Debug("Caught IO exception while attempting to determine if a file is currently in use.");
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                // A folder or a read-only file cannot be opened for writing, but nothing holds it.
                return false;
            }
        }

        /// <summary>
        ///     Copies a file to a new destination.  If the destination folder doesn't exist it is created.
        /// </summary>
        /// <param name="source">The exact location of the existing file.</param>
        /// <param name="destination">The exact locoation of the destination for the file.</param>
        /// <param name="overwrite"></param>
        public void CopyFileCreatingFolderIfNecessary(string source, string destination, bool overwrite)
        {
            try
            {
                // If the folder cannot be created, nothing is copied and the exception reaches the
                // caller after it is logged at debug level.
                _pathUtility.IfNecessaryCreateDirectoryFromFilename(destination);
            }
            catch (Exception ex)
            {
                _logger.DebugFormat(
                    "The folder \"{0}\" does not exist and could not be created.",
                    destination);
                _logger.Debug("Exception associated with previous message:",
                    ex);
                throw;
            }

            // Skips the copy instead of letting File.Copy throw on an existing destination.
            if (File.Exists(destination) && !overwrite)
            {
                _logger.DebugFormat(
                    "The file will not be copied from \"{0}\" to \"{1}\" because it already exists and overwrite is set to false.",
                    source, destination);
                return;
            }

            File.Copy(source, destination, overwrite);
            // Resets attributes that came over with the file, such as read-only, so the copy can
            // later be replaced or deleted.
            File.SetAttributes(destination, FileAttributes.Normal);
        }

        /// <summary>
        ///     Moves a file to a new destination.  If the destination folder doesn't exist it is created.
        /// </summary>
        /// <param name="source">The exact location of the existing file.</param>
        /// <param name="destination">The exact locoation of the destination for the file.</param>
        public void MoveFileCreatingFolderIfNecessary(string source, string destination)
        {
            // Folder creation is outside the try, so its exceptions reach the caller; move
            // failures are written to the console and then reach the caller too.
            _pathUtility.IfNecessaryCreateDirectoryFromFilename(destination);

            try
            {
                File.Move(source, destination);
                File.SetAttributes(destination, FileAttributes.Normal);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        ///     Replaces the file path's invalid characters with an underscore.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string ReplaceInvalidCharacters(string path)
        {
            // Separators are kept but colons are replaced, so a drive prefix such as C: becomes
            // C_.
            return Regex.Replace(path, @"[\*\?\<\>\:\|]", "_");
        }

        [Obsolete("Use IPathUtility.CompactPathToLength instead.")]
        public string CompactPathToLength(string path, int maximumLength)
        {
            return _pathUtility.CompactPathToLength(path, maximumLength);
        }

        public void Delete(string filename, StandardFolder relativeTo = StandardFolder.None)
        {
            string absolutePath = GetAbsolutePath(filename, relativeTo);
            // A missing file is ignored rather than treated as an error.
            if (File.Exists(absolutePath))
            {
                File.Delete(absolutePath);
            }
        }

        [Obsolete("Use IPathUtility.EnumerateFiles instead.")]
        public static IEnumerable<string> Glob(string pattern, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            string directory = Path.GetDirectoryName(pattern);
            // A bare pattern such as *.txt searches the current working directory.
            if (string.IsNullOrEmpty(directory)) directory = Directory.GetCurrentDirectory();
            // We don't want to exclude '.' and '..' from a path glob:
            // PathUtility.EnumerateFiles is documented to not return '.' and '..'.
            // Need to use Path.GetFileName(),
            // not Path.GetFileNameWithoutExtension(), as a pattern for file name glob silently
            // excludes (almost all the) pattern after first period (.)
            string fileName = Path.GetFileName(pattern) ?? "*";
            return new PathUtility().EnumerateFiles(directory, fileName, searchOption);
        }
    }
}
