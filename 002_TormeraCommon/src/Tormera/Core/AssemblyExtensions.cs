using System;
using System.Reflection;

namespace Tormera.Core
{
    /// <summary>
    /// Reads the company, product, version and copyright attributes of an assembly.
    /// </summary>
    public static class AssemblyExtensions
    {
        /// <summary>
        /// The company name the project files give every assembly of ours (AssemblyCompany).
        /// </summary>
        public const string OurCompany = "Tormera";

        /// <summary>
        /// True when the assembly carries our company name. Third-party assemblies and null give false.
        /// </summary>
        public static bool IsBuiltByOurCompany(this Assembly assembly)
        {
            return assembly != null && string.Equals(assembly.GetCompanyString(), OurCompany, StringComparison.Ordinal);
        }

        public static string GetCompanyString(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? string.Empty;
        }

        public static string GetProductString(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? assembly.GetName().Name;
        }

        public static string GetCopyrightString(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;
        }

        /// <summary>
        /// The assembly version with the given number of fields, e.g. 3 gives "1.2.3".
        /// </summary>
        public static string GetVersionString(this Assembly assembly, int fieldCount)
        {
            return assembly.GetName().Version.ToString(fieldCount);
        }

        /// <summary>
        /// The informational version, or the three-field assembly version when there is none.
        /// </summary>
        public static string GetInformationalVersionString(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
                ?? assembly.GetVersionString(3);
        }
    }
}
