using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Tormera.Common
{
    /// <summary>
    /// Resolves a StandardFolder through the FolderLookupBase registered for it.
    /// </summary>
    public class StandardFolderLookup : IStandardFolderLookup
    {
        private readonly IEnumerable<FolderLookupBase> _lookups;

        /// <summary>
        /// Uses every FolderLookupBase registered in the container.
        /// </summary>
        public StandardFolderLookup() : this(ObjectFactory.GetAllInstances<FolderLookupBase>())
        {
        }

        public StandardFolderLookup(IEnumerable<FolderLookupBase> lookups)
        {
            _lookups = lookups.ToArray();
        }

        /// <summary>
        /// The registered lookup, or a new one built from the container when none is registered.
        /// </summary>
        public static IStandardFolderLookup GetApplicationFolderLookup()
        {
            return ObjectFactory.TryGetInstance<IStandardFolderLookup>() ?? new StandardFolderLookup();
        }

        /// <summary>
        /// The folder of the entry assembly, or the current directory when there is none.
        /// </summary>
        public static string GetPathFromAssemblyOrCurrentDirectory()
        {
            var assembly = Assembly.GetEntryAssembly();
            return assembly == null ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(assembly.Location);
        }

        public string GetStandardFolderPath(StandardFolder folder)
        {
            return GetValue(folder).Lookup();
        }

        public FolderLookupBase GetValue(StandardFolder folder)
        {
            var lookup = _lookups.FirstOrDefault(l => l.Folder == folder);
            if (lookup == null)
            {
                throw new InvalidOperationException("No folder lookup is registered for " + folder + ".");
            }

            return lookup;
        }
    }
}
