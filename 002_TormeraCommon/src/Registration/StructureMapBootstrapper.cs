/*
 * Builds a StructureMap container by scanning the application's base directory for assemblies and
 * loading their registries, then adding CommonRegistry. Each candidate assembly passes through a
 * filter that rejects names on a per-platform exclusion list and then keeps only those passing the
 * IsBuiltByOurCompany check. The filter also records every accepted assembly in a list, which is
 * then registered in the container as a named List<Assembly> called "Application". The exclusion
 * dictionary is filled at the start of BootstrapStructureMap because the filter reads it while the
 * container is being built.
 */
using System.Reflection;
using Tormera.Core;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using StructureMap.Graph;
using StructureMap;
using StructureMap.Pipeline;
using Environment = System.Environment;

namespace Tormera.Common.Registration
{
    /// <summary>
    /// This class contains logic to configure the StructureMap dependency injection framework.
    /// </summary>
    internal class StructureMapBootstrapper
    {
        #region Logging initialization

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(StructureMapBootstrapper));
        #endregion

        #region StructureMap initialization

        /// <summary>
        /// Initializes our Dependency Injection Container.
        /// https://structure.readthedocs.io/en/latest/containers/configuring.html
        /// </summary>
        public void BootstrapStructureMap()
        {
            // The dictionary is rebuilt on every call and must be filled before the Container is
            // constructed, since the scan filter reads it. The Unix list has two extra names, so
            // 14 names are excluded on Unix against 12 on Win32NT.
            _excludedAssemblies = new Dictionary<PlatformID, string[]>();
            _excludedAssemblies[PlatformID.Unix] =
            [
                "Castle.Core",
                "Castle.DynamicProxy2",
                "ICSharpCode.SharpZipLib",
                "Iesi.Collections",
                "log4net",
                "NetReflector",
                "NHibernate",
                "nsoftware.IPWorks",
                "nsoftware.System",
                "StringTemplate",
                "StructureMap",
                "System.Data.SQLite",
                "Autopoll",
                "ReportOperationStates"
            ];
            _excludedAssemblies[PlatformID.Win32NT] =
            [
                "Castle.Core",
                "Castle.DynamicProxy2",
                "ICSharpCode.SharpZipLib",
                "Iesi.Collections",
                "log4net",
                "NetReflector",
                "NHibernate",
                "nsoftware.IPWorks",
                "nsoftware.System",
                "StringTemplate",
                "StructureMap",
                "System.Data.SQLite"
            ];

            Container = new Container(init =>
            {
                _logger.Debug(@"Initializing StructureMap");

                try
                {
                    // Find all assemblies in the current folder which were built
                    // with the Tormera Systems key (regardless of whether they are explicitly referenced or used at all).
                    var tormeraAssemblies = new List<Assembly>();
                    // The scan fills tormeraAssemblies as a side effect of its filter, so the list
                    // must be registered after this call and not before.
                    init.Scan(scan => LookForRegistriesInTormeraAssemblies(scan, tormeraAssemblies));

                    // Register the assemblies discovered so they can be injected into classes
                    init.For<List<Assembly>>().Add(tormeraAssemblies).Named("Application");

                    // Register the common registry
                    init.AddRegistry<CommonRegistry>();
                }
                catch (Exception ex)
                {
                    _logger.Fatal("Exception in dependency injection framework.", ex);
                    // Rethrowing means the Container assignment below never happens, so the
                    // property keeps its previous value, which is null on a first call.
                    throw;
                }
            });
        }

        private void LookForRegistriesInTormeraAssemblies(IAssemblyScanner scan, ICollection<Assembly> tormeraAssemblies)
        {
            var exclusions = GetExclusionsForCurrentPlatform();

            // Only files in AppDomain.CurrentDomain.BaseDirectory are considered, whether or not
            // the application references them.
            scan.AssembliesFromPath(AppDomain.CurrentDomain.BaseDirectory,
                assembly => VerifyAssemblySignatureAndExclusionStatus(assembly, exclusions, tormeraAssemblies));
            scan.LookForRegistries();
        }

        private IEnumerable<string> GetExclusionsForCurrentPlatform()
        {
            var currentPlatform = Environment.OSVersion.Platform;
            var filteredExclusions = Array.Empty<string>();
            // Any PlatformID other than Unix and Win32NT falls back to the empty array, so no
            // assembly is excluded by name there.
            if (_excludedAssemblies.TryGetValue(currentPlatform, out var exclusions))
            {
                filteredExclusions = exclusions;
            }

            return filteredExclusions;
        }

        private bool VerifyAssemblySignatureAndExclusionStatus(Assembly assembly,
            IEnumerable<string> excludedForCurrentPlatform,
            ICollection<Assembly> tormeraAssemblies)
        {
            var name = assembly.GetName();
            // The match is exact and case-sensitive on the simple assembly name: "log4net" is
            // excluded, but "Log4Net" or "log4net.Extensions" is not.
            var included = !excludedForCurrentPlatform.Any(exclude => exclude.Equals(name.Name, StringComparison.Ordinal));

            if (included)
            {
                // The company check only runs on assemblies that survived the exclusion list. A
                // rejection here is logged at debug level and is not an error.
                included = assembly.IsBuiltByOurCompany();
                if (!included)
                {
                    _logger.DebugFormat("While assembly {0} is in the current folder it does not appear to be a Tormera assembly used for dependency injection.",
                        assembly.GetName().Name);
                }
            }

            if (included)
            {
                // Appending here fills the list that BootstrapStructureMap registers after the
                // scan returns.
                tormeraAssemblies.Add(assembly);
            }

            // The scanner uses this result to decide whether the assembly is searched for
            // registries.
            return included;
        }

        /// <summary>
        /// Stays null until BootstrapStructureMap completes successfully.
        /// </summary>
        public Container Container { get; private set; }

        private Dictionary<PlatformID, string[]> _excludedAssemblies;
        #endregion
    }
}
