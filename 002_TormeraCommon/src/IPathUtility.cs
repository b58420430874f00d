/*
 * Path helpers: creating the directory for a file path, enumerating files matching a pattern, and
 * shortening a path to a maximum length.
 */
using System.Collections.Generic;
using System.IO;

namespace Tormera.Common
{
    public interface IPathUtility
    {
        void IfNecessaryCreateDirectoryFromFilename(string filename);

        IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption);

        string CompactPathToLength(string path, int maximumLength);
    }
}
