using System.IO;

namespace Tormera.Common
{
    /// <summary>
    /// An archive is a folder; each entry is a file in it named by its id.
    /// </summary>
    public class ArchiveContext : IArchiveContext
    {
        private readonly string _folder;

        public ArchiveContext(string folder)
        {
            _folder = folder;
        }

        public bool ArchiveFile(string id, string path)
        {
            File.Copy(path, Path.Combine(_folder, id), true);
            return true;
        }

        public bool RestoreFile(string id, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.Copy(Path.Combine(_folder, id), path, true);
            return true;
        }
    }
}
