/*
 * File-system helpers: making paths relative or absolute against a file, a folder or a
 * StandardFolder, building unique paths, checking whether a file is in use, copying or moving
 * while creating the target folder, and replacing invalid path characters. Exists and
 * CompactPathToLength are marked obsolete.
 */
using System;

namespace Tormera.Common
{
    public interface IFileUtility
    {
        [Obsolete("Using the FileSystem abstraction from Tormera.Core.IO along with the File.Exists and/or Directory.Exists property is preferred.")]
        bool Exists(string path);

        string GetRelativePathToFile(string path, string relativeToFile);
        string GetRelativePathToFolder(string path, string relativeToFolder);

        string GetRelativePath(string path, StandardFolder relativeTo);

        string GetUniquePath(string namePrefix, string nameSuffix);
        string GetUniquePath(string filename);
        string GetAbsolutePath(string path, StandardFolder relativeTo);
        string GetAbsolutePath(string path, string relativeTo);

        bool FileInUse(string path);

        void CopyFileCreatingFolderIfNecessary(string source, string destination, bool overwrite);
        void MoveFileCreatingFolderIfNecessary(string source, string destination);
        string ReplaceInvalidCharacters(string path);

        [Obsolete("Use IPathUtility.CompactPathToLength instead.")]
        string CompactPathToLength(string path, int maximumLength);
        /// <summary>
        /// When relativeTo is left out it defaults to StandardFolder.None, so callers can pass just
        /// a filename.
        /// </summary>
        void Delete(string filename, StandardFolder relativeTo = StandardFolder.None);
    }
}
