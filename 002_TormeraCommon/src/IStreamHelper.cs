/*
 * Opens a file as a stream, either read-only or for writing.
 */
using System.IO;

namespace Tormera.Common
{
    public interface IStreamHelper
    {
        Stream OpenFileReadOnly(string fileName);

        Stream OpenFileForWriting(string fileName);
    }

   
}
