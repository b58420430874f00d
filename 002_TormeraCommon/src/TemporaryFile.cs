using System;
using System.IO;

namespace Tormera.Common
{
    /// <summary>
    /// A file that lives only as long as this object: Dispose deletes it.
    /// </summary>
    public sealed class TemporaryFile : IDisposable
    {
        /// <param name="name">File name; null gives a generated unique name.</param>
        /// <param name="relativeTo">Folder the name is relative to; None means the temp folder.</param>
        /// <param name="initialise">Writes the file's content, given this object.</param>
        public TemporaryFile(string name, StandardFolder relativeTo, Action<TemporaryFile> initialise)
        {
            name = name ?? Guid.NewGuid().ToString("N") + ".tmp";
            FullName = relativeTo == StandardFolder.None
                ? Path.Combine(Path.GetTempPath(), name)
                : new FileUtility().GetAbsolutePath(name, relativeTo);
            initialise?.Invoke(this);
        }

        public string FullName { get; }

        public void Dispose()
        {
            if (File.Exists(FullName))
            {
                File.Delete(FullName);
            }
        }
    }
}
