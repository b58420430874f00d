/*
 * Wraps a directory path string with ordinal, case-sensitive equality, and collapses "." and ".."
 * segments purely as text, without touching the disk. Equality, hashing and both operators all
 * compare FullPath. Two paths naming the same folder with different case or separators are
 * therefore unequal unless they are collapsed and written the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tormera.Core.IO
{
    /// <summary>
    /// A path to a directory. Two directory paths are equal when their text is (ordinal).
    /// </summary>
    public class DirectoryPath : IEquatable<DirectoryPath>
    {
        private static readonly char[] Separators = { '\\', '/' };

        public DirectoryPath(string path)
        {
            FullPath = path;
        }

        public string FullPath { get; }

        /// <summary>
        /// Removes "." segments and resolves ".." against the segment before it, e.g.
        /// "C:\a\b\..\c\." gives "C:\a\c". A trailing separator is dropped.
        /// </summary>
        public DirectoryPath Collapse()
        {
            // The result uses backslashes if the input has any, otherwise slashes, so mixed input
            // such as "a/b\c" comes out as "a\b\c".
            var separator = FullPath.IndexOf('\\') >= 0 ? '\\' : '/';
            // Splitting with RemoveEmptyEntries drops the empty leading segment, so a leading
            // separator is recorded here and put back in front of the joined result.
            var rooted = FullPath.Length > 0 && Separators.Contains(FullPath[0]);
            var segments = new List<string>();
            foreach (var segment in FullPath.Split(Separators, StringSplitOptions.RemoveEmptyEntries))
            {
                if (segment == ".") continue;
                // A ".." removes the previous segment only when one exists and is not itself "..",
                // so leading ones survive. For example, "..\..\a\..\b" keeps "..", "..", adds "a",
                // removes it, then adds "b", giving "..\..\b".
                if (segment == ".." && segments.Count > 0 && segments[segments.Count - 1] != "..")
                {
                    segments.RemoveAt(segments.Count - 1);
                    continue;
                }
                segments.Add(segment);
            }
            return new DirectoryPath((rooted ? separator.ToString() : string.Empty) + string.Join(separator.ToString(), segments));
        }

        public bool Equals(DirectoryPath other) => !(other is null) && string.Equals(FullPath, other.FullPath, StringComparison.Ordinal);

        public override bool Equals(object obj) => Equals(obj as DirectoryPath);

        /// <summary>
        /// A null FullPath hashes to 0, which agrees with Equals because two null paths compare
        /// equal there.
        /// </summary>
        public override int GetHashCode() => FullPath?.GetHashCode() ?? 0;

        public static bool operator ==(DirectoryPath left, DirectoryPath right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(DirectoryPath left, DirectoryPath right) => !(left == right);

        public override string ToString() => FullPath;
    }
}
