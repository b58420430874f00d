/*
 * Puts file and directory lookups behind IFileSystem. Its local implementation, FileSystem, hands
 * out small wrappers that pair a path with an existence check against the disk.
 */
namespace Tormera.Core.IO
{
    public interface IFile
    {
        FilePath Path { get; }
        bool Exists { get; }
    }

    public interface IDirectory
    {
        DirectoryPath Path { get; }
        bool Exists { get; }
    }

    public interface IFileSystem
    {
        IFile GetFile(FilePath path);
        IDirectory GetDirectory(DirectoryPath path);
    }

    /// <summary>
    /// The local file system.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        /// <summary>
        /// No check happens here: a wrapper is returned for any path, whether it exists or not.
        /// </summary>
        public IFile GetFile(FilePath path) => new LocalFile(path);

        public IDirectory GetDirectory(DirectoryPath path) => new LocalDirectory(path);

        private sealed class LocalFile : IFile
        {
            public LocalFile(FilePath path) { Path = path; }
            public FilePath Path { get; }
            /// <summary>
            /// Exists queries the disk on every read rather than when the wrapper is created, so it
            /// reflects changes made in between. A missing file and an inaccessible one both read
            /// as false.
            /// </summary>
            public bool Exists => System.IO.File.Exists(Path.FullPath);
        }

        private sealed class LocalDirectory : IDirectory
        {
            public LocalDirectory(DirectoryPath path) { Path = path; }
            public DirectoryPath Path { get; }
            public bool Exists => System.IO.Directory.Exists(Path.FullPath);
        }
    }
}
