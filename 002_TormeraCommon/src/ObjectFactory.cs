using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Tormera.Core;
using StructureMap;

namespace Tormera.Common {
    /// <summary>
    /// Process-wide service locator over one StructureMap container. The static constructor scans
    /// on first use of any member, so a scan failure makes every later use throw
    /// TypeInitializationException.
    /// </summary>
    public static class ObjectFactory {
        public static IContainer Container { get; private set; }
        /// <summary>
        /// Set only while a child container created by Inject is active; it then holds the root.
        /// </summary>
        static IContainer _wrappedContainer;
        static readonly ILog _logger;

        static ObjectFactory() {
            _logger = "ObjectFactory".Log();
            Container = new Container();
            List<Assembly> tormeraAssemblies = new List<Assembly>();
            Container.Configure(a => {
                _logger.Debug("Initializing StructureMap");
                try {
                    // Registered empty and filled by the scan filter below.
                    // NetReflectorSerializationHelper reads this same list to build its type
                    // table.
                    a.For<List<System.Reflection.Assembly>>().Add(tormeraAssemblies).Named("Application");

                    _logger.Debug("Running scan.");

                    a.Scan(scan => {
                        scan.AssembliesFromApplicationBaseDirectory(match => {
                                var returnValue = false;

                                try {
                                    // Only assemblies built by our company are scanned. Each is
                                    // recorded once, and a repeat match is declined.
                                    returnValue = match.IsBuiltByOurCompany();
                                    if (returnValue) {
                                        if (tormeraAssemblies.Contains(match)) {
                                            returnValue = false;
                                        } else {
                                            tormeraAssemblies.Add(match);
                                        }
                                    }
                                }  catch (System.Exception ex) {
                                    _logger.Error("Exception evaluating if assembly is built by our company.", ex);
                                }

                                return returnValue;
                            });

                        // When running versions of rm-tormera from the bin folder, StructureMap
                        // doesn't find the entry assembly. So we will add it manually.
                        var entry = System.Reflection.Assembly.GetEntryAssembly();
                        // Scanned only; the entry assembly is not added to the Application
                        // assembly list.
                        if (entry.IsBuiltByOurCompany()) {
                            scan.Assembly(entry);
                        }

                        // Registry classes in the scanned assemblies supply the actual
                        // registrations.
                        scan.LookForRegistries();
                    });

                } catch (System.Exception ex){
                    _logger.Fatal("Exception in dependency injection framework.", ex);
                    throw;
                }
            });                
            // Under Mono the WPF assemblies are missing, so GetExportedTypes fails for each of our
            // assemblies that also holds WPF types, and the scan skips that assembly whole. Its
            // registries are added here from the types that do load.
            Container.Configure(a => {
                foreach (var registry in RegistriesTheScanCouldNotRead(tormeraAssemblies)) {
                    a.AddRegistry(registry);
                }
            });
            // Logs the scan results and full configuration once, at info level.
            _logger.Info(Container.WhatDidIScan());
            _logger.Info(Container.WhatDoIHave());
        }

        static IEnumerable<Registry> RegistriesTheScanCouldNotRead(IEnumerable<Assembly> assemblies) {
            foreach (var assembly in assemblies) {
                Type[] types;
                try {
                    assembly.GetExportedTypes();
                    continue;
                } catch (ReflectionTypeLoadException e) {
                    types = e.Types;
                }

                foreach (var type in types.Where(IsConcreteRegistry)) {
                    Registry registry = null;
                    try {
                        registry = (Registry)Activator.CreateInstance(type);
                    } catch (Exception ex) {
                        _logger.Warn("Registry {0} cannot be created on this platform.".FormatWith(type.FullName), ex);
                    }
                    if (registry != null) {
                        yield return registry;
                    }
                }
            }
        }

        static bool IsConcreteRegistry(Type type) {
            try {
                return type != null && !type.IsAbstract && type.IsSubclassOf(typeof(Registry)) && type.GetConstructor(Type.EmptyTypes) != null;
            } catch (TypeLoadException) {
                return false;
            }
        }

        /// <summary>
        ///     Retrieves all registered instances of <see cref="T" />
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>
        ///     A collection of <see cref="T" /> instances.<br />
        ///     Empty if none of <see cref="T" /> were registered.
        /// </returns>
        public static IEnumerable<T> GetAllInstances<T>() {
            IEnumerable<T> instances;
            try {
                // Any failure is logged as a warning and yields an empty list, so a failure looks
                // like having no registrations.
                instances = Container.GetAllInstances<T>();
            } catch (Exception e) {
                "ObjectFactory".Log().Warn("Encountered exception calling GetAllInstances<{0}>(). Will return empty list.".FormatWith(typeof(T).Name), e);
                instances = new List<T>();
            }
            return instances;
        }

        /// <summary>
        ///     Retrieves the first instance of <see cref="T" /> registered
        ///     with the container.
        /// </summary>
        /// <typeparam name="T">Type to retrieve instance of.</typeparam>
        /// <returns>Instance of <see cref="T" /></returns>
        public static T TryGetInstance<T>() {
            T instance;
            try {
                // Unregistered types and failures both give default(T), which is null for
                // reference types. Failures are also logged as warnings.
                instance = Container.TryGetInstance<T>();
            } catch (Exception e) {
                "ObjectFactory".Log().Warn("Encountered exception calling TryGetInstance<{0}>(). Will return default value for type.".FormatWith(typeof(T).Name), e);
                instance = default(T);
            }
            return instance;
        }

        /// <summary>
        ///     Retrieves the instance of <see cref="T" /> with the corresponding name
        ///     registered with the container.
        /// </summary>
        /// <typeparam name="T">Type to retrieve instance of.</typeparam>
        /// <returns>Instance of <see cref="T" /></returns>
        public static T TryGetInstance<T>(string name) {
            T instance;
            try {
                // Same as above for a named instance; the name is included in the warning.
                instance = Container.TryGetInstance<T>(name);
            } catch (Exception e) {
                "ObjectFactory".Log().Warn("Encountered exception calling TryGetInstance<{0}>(\"{1}\"). Will return default value for type.".FormatWith(typeof(T).Name, name), e);
                instance = default(T);
            }
            return instance;
        }

        /// <summary>
        ///     Retrieves an <see cref="T" /> from the container.
        /// </summary>
        /// <returns>First instance of <see cref="T" />.</returns>
        /// <exception cref="StructureMapException">
        ///     If no instances of <see cref="T" /> were found.<br />
        ///     -or-<br />
        ///     Multiple instances of <see cref="T" /> were found.
        /// </exception>
        public static T GetInstance<T>() {
            // Unlike the Try methods, failures propagate without being logged.
            return Container.GetInstance<T>();
        }

        /// <summary>
        ///     Retrieves an <see cref="T" /> using the name specified for retrieval from the container.
        /// </summary>
        /// <returns>First instance of <see cref="T" />.</returns>
        /// <exception cref="StructureMapException">
        ///     If no instances of <see cref="T" /> were found.<br />
        ///     -or-<br />
        ///     Multiple instances of <see cref="T" /> were found.
        /// </exception>
        public static T GetNamedInstance<T>(string name) {
            try {
                // Failures are logged as errors and then rethrown.
                return Container.GetInstance<T>(name);

            } catch (Exception e) {
                _logger.Error("Failure calling GetNamedInstance<{0}>(\"{1}\")".FormatWith(typeof(T).Name, name), e);
                throw;
            }
        }

        /// <summary>
        /// The first injection swaps in a child container and keeps the root aside. Later
        /// injections go to that same child until ResetDefaults.
        /// </summary>
        public static void Inject<T>(T value) where T : class {
            if (_wrappedContainer == null) {
                _wrappedContainer = Container;
                Container = _wrappedContainer.CreateChildContainer();
            }
            Container.Inject(value);
        }

        public static void Inject(Action<ConfigurationExpression> configurationExpression) {
            if (_wrappedContainer == null) {
                _wrappedContainer = Container;
                Container = _wrappedContainer.CreateChildContainer();
            }
            Container.Configure(configurationExpression);
        }

        /// <summary>
        /// Disposes the child container and restores the root, dropping everything injected since
        /// the last reset. It does nothing if nothing was injected.
        /// </summary>
        public static void ResetDefaults() {
            if (_wrappedContainer != null) {
                var container = Container;
                Container = _wrappedContainer;
                _wrappedContainer = null;
                container?.Dispose();
            }
        }
    }
}
