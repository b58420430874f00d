using System;
using System.IO;

namespace Tormera.Common
{
    /// <summary>
    /// Base for attributes that name an assembly file. A relative or empty name is taken from the
    /// folder (or the file) of the assembly holding the type given to SetAssemblyFromType.
    /// </summary>
    public abstract class AssemblyReferencingAttribute : Attribute
    {
        private string _baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

        public string AssemblyName { get; protected set; }

        public string AssemblyFullName
        {
            get { return Path.Combine(_baseDirectory, AssemblyName ?? string.Empty); }
        }

        public void SetAssemblyFromType(Type type)
        {
            var location = type.Assembly.Location;
            _baseDirectory = Path.GetDirectoryName(location);
            if (string.IsNullOrEmpty(AssemblyName))
            {
                AssemblyName = location;
            }
        }
    }
}
