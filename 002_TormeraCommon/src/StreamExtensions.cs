using System.IO;

namespace Tormera.Common
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Writes the rest of the stream to the file, creating its folder and replacing any file.
        /// </summary>
        public static void SaveStreamToFile(this Stream stream, string outputPath)
        {
            new PathUtility().IfNecessaryCreateDirectoryFromFilename(outputPath);
            using (var file = new FileStream(outputPath, FileMode.Create, FileAccess.Write))
            {
                stream.CopyTo(file);
            }
        }
    }
}
