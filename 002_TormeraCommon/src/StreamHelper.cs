using System.IO;

namespace Tormera.Common
{
    public class StreamHelper : IStreamHelper
    {
        /// <summary>
        /// Opens an existing file for reading; others may still write to it.
        /// </summary>
        public Stream OpenFileReadOnly(string fileName)
        {
            return new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        /// <summary>
        /// Creates the file, or empties an existing one, for writing.
        /// </summary>
        public Stream OpenFileForWriting(string fileName)
        {
            return new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read);
        }
    }
}
