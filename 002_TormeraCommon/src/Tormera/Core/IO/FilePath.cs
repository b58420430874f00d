namespace Tormera.Core.IO
{
    /// <summary>
    /// A path to a file, as given (relative or absolute).
    /// </summary>
    public class FilePath
    {
        public FilePath(string path)
        {
            FullPath = path;
        }

        public string FullPath { get; }

        /// <summary>
        /// The path itself when rooted, otherwise the path combined with the directory.
        /// </summary>
        public FilePath MakeAbsolute(DirectoryPath directory)
        {
            return System.IO.Path.IsPathRooted(FullPath)
                ? this
                : new FilePath(System.IO.Path.Combine(directory.FullPath, FullPath));
        }

        public override string ToString() => FullPath;
    }
}
