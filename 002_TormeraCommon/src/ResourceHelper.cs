using log4net;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Tormera.Common
{
    /// <summary>
    /// Resource helper class.
    /// </summary>
    /// <remarks>
    /// Useful for ways to fetch & manipulate resources.  You can also use 
    /// <see cref="Properties.Resources"/> directly instead of this class 
    /// for resources stored in this assembly in the Properties.Resources 
    /// (or from the project properties Resources tab)
    /// </remarks>
    public static class ResourceHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ResourceHelper));

        /// <summary>
        /// Extracts the resource to file.
        /// </summary>
        /// <param name="resourceId">The fully qualified resource name.</param>
        /// <param name="outputPath">The output path.</param>
        /// <remarks>Emitted resources apply to the calling assembly</remarks>
        public static void ExtractResourceToFile(string resourceId, string outputPath)
        {
            // GetCallingAssembly means the method that called this overload. An extra wrapper, or
            // inlining, would change which assembly is searched.
            ExtractResourceToFile(Assembly.GetCallingAssembly(), resourceId, outputPath);
        }

        /// <summary>
        /// Extracts the resource to file.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="resourceId">The resource identifier.</param>
        /// <param name="outputPath">The output path.</param>
        public static void ExtractResourceToFile(Assembly assembly, string resourceId, string outputPath)
        {
            // The using statement disposes the resource stream once the file is written, including
            // when writing throws.
            using var resourceStream = GetResourceStream(assembly, resourceId);
            resourceStream.SaveStreamToFile(outputPath);
        }

        /// <summary>
        /// Writes the rest of the stream to a file, as <see cref="SaveBytesToFile"/> does.
        /// </summary>
        public static void SaveStreamToFile(this Stream stream, string outputPath)
        {
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            SaveBytesToFile(outputPath, memory.ToArray());
        }

        /// <summary>
        /// Saves the bytes to a file.
        /// </summary>
        /// <param name="outputPath">The full pathname to the file.</param>
        /// <param name="input">The byte array to write to the file.</param>
        public static void SaveBytesToFile(string outputPath, byte[] input)
        {
            FileStream fileStrm = null;
            // Missing folders are created first, so outputPath may point into a directory that
            // does not exist yet.
            new PathUtility().IfNecessaryCreateDirectoryFromFilename(outputPath);
            try
            {
                // FileMode.Create truncates any existing file. An empty array produces an empty
                // file.
                fileStrm = new FileStream(outputPath, FileMode.Create, FileAccess.Write);
                fileStrm.Write(input, 0, input.Length);
            }
            catch (IOException e)
            {
                // Only IOException is logged, and it is rethrown. The finally block closes the
                // stream on every path.
                Logger.Debug("Problem saving byte data to file", e);
                throw;
            }
            finally
            {
                fileStrm?.Close();
            }
        }

        /// <summary>
        /// Gets the resource stream from the specified assembly.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="resourceId">The resource identifier.</param>
        /// <returns>A <see cref="Stream" /> object containing the contents of the resource.</returns>
        private static Stream GetResourceStream(Assembly assembly, string resourceId)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly", Tormera.Common.Properties.Resources.NullAssembly);
            }
            // Names are full manifest resource names and case-sensitive. Null means the assembly
            // has no such resource.
            var s = assembly.GetManifestResourceStream(resourceId);
            if (s == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Resource ID {0} not found in the specified assembly.", resourceId));
            }
            return s;
        }

        /// <summary>
        /// Gets the resource stream.  NOTE: if this fails (you get your resource type back as null) try using
        /// <see cref="ResourceHelper.GetResourceStream(Assembly, string)"/> with the <see cref="Assembly.GetCallingAssembly"/>().
        /// </summary>
        /// <param name="resourceId">The resource id.</param>
        /// <returns>A <see cref="Stream"/> object containing the contents of the requested resource</returns>
        [Obsolete("Accessing the resource directly (e.g. Properties.Resources.xxxx) is preferred.")]
        public static Stream GetResourceStream(string resourceId)
        {
            // Carries the same calling-assembly caveat as ExtractResourceToFile.
            return GetResourceStream(Assembly.GetCallingAssembly(), resourceId);
        }

        /// <summary>
        /// Saves the data to a temporary location on the file system.
        /// </summary>
        /// <param name="data">The byte array containing the data.</param>
        /// <returns>A <see cref="TemporaryFile"/> object associated with the extracted data.</returns>
        /// <remarks>Temporary file will be deleted when the <see cref="TemporaryFile"/> object is disposed of.</remarks>
        public static TemporaryFile SaveToTemporaryFile(byte[] data)
        {
            // The callback writes the bytes to the temporary file's full name.
            return new TemporaryFile(null, StandardFolder.None, i => SaveBytesToFile(i.FullName, data));
        }
    }
}
