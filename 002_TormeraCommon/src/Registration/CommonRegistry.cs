/*
 * Builds the StructureMap registry of shared services. The constructor maps interfaces to
 * implementations, and private helpers add groups of registrations: condition factories,
 * third-party references, standard folders and the progress view models. Several registrations
 * attach OnCreation callbacks that run when the container first builds the instance. Those
 * callbacks pull every registered IArchiveAndRestoreHandler or IWpfDialogRegistration, or run the
 * property initializers, from the same container, so those plug-ins must be registered before the
 * owning service is resolved. Registry-backed contexts and the WPF progress models are registered
 * only on Windows. Names such as "Machine" and "MainProgress" tie consumers to one specific
 * registration.
 */
using log4net;
using NHibernate;
using Tormera.Common.Commands;
using Tormera.Common.Conditions;
using Tormera.Common.Context;
using Tormera.Common.Gui;
using Tormera.Common.Gui.Controller;
using Tormera.Common.Gui.View;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Help;
using Tormera.Common.IO;
using Tormera.Common.Licensing;
using Tormera.Common.Messages;
using Tormera.Common.Properties;
using Tormera.Common.Services;
using Tormera.Common.Text;
using Tormera.Core;
using Tormera.Core.IO;
using StructureMap;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Tormera.Common.Registration;

public class CommonRegistry : Registry
{
    public CommonRegistry()
    {
        For<ITimeUpdate>().Use<TimeUpdateService>();
        For<IFileUtility>().Use<FileUtility>();
        For<IDateTimeProvider>().Use<DefaultDateTimeProvider>();
        For<ITime>().Use<Time>();

        // Added under the name "Fallback" rather than through Use. Its constructor receives a
        // fixed part number and an empty default license.
        For<ILicenseManager>()
            .Add<LicenseManager>()
                .Ctor<string>("productPartNumber").Is("Dummy")
                .Ctor<string>("defaultLicense").Is(string.Empty)
            .Named("Fallback");

        For<IProcessRunner>().Use<ProcessRunner>();

        For<ICombinedCondition>().Add<OrCondition>().Named("Or");
        For<ICombinedCondition>().Use<OrCondition>().Named("Or");
        // The default ICondition is a SimpleCondition built with false, the opposite of the
        // SimpleCondition(true) that ConsoleHelper creates when no module check is needed.
        For<ICondition>().Use<SimpleCondition>().Ctor<bool>().Is(false);

        // Each RegistryContext below pairs a hive with a subkey under the company string read from
        // the running assembly. Licensing lives under LocalMachine; filters and columns live under
        // CurrentUser.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            // GetEntryAssembly can return null when the code is hosted from unmanaged code, so the
            // executing assembly is the fallback source of the company and product strings.
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            var companyName = assembly.GetCompanyString();
            var productName = assembly.GetProductString();

            // With a company string of X, this context points at
            // LocalMachine\Software\X\Licensing.
            For<IContext>().Add<RegistryContext>()
                .Named("Machine")
                .Ctor<Microsoft.Win32.RegistryKey>().Is(Microsoft.Win32.Registry.LocalMachine)
                .Ctor<string>().Is($@"Software\{companyName}\Licensing");

            For<IContext>().Add<RegistryContext>()
                .Named("Filters")
                .Ctor<Microsoft.Win32.RegistryKey>().Is(Microsoft.Win32.Registry.CurrentUser)
                .Ctor<string>().Is($@"Software\{companyName}\Filters");

            For<IContext>().Add<RegistryContext>()
                .Named("Columns")
                .Ctor<Microsoft.Win32.RegistryKey>().Is(Microsoft.Win32.Registry.CurrentUser)
                .Ctor<string>().Is($@"Software\{companyName}\Columns");

            // Preferences reuses a prebuilt instance instead of having the container construct
            // one.
            For<IContext>().Add(RegistryContext.UserApplicationRegistryContext)
                .Named("Preferences");
        }

        // ContainerScoped gives one ArchiveManager per container. On creation it receives every
        // registered IArchiveAndRestoreHandler, including PropertyServiceArchiveAndRestore added
        // further down.
        For<IArchiveManager>().ContainerScoped().Use<ArchiveManager>()
            .OnCreation((context, archiveManager) => InitializeArchiveHandlers(context, archiveManager));

        For<IArchiveNotification>().ContainerScoped().Use<ArchiveNotification>();
        RegisterConditionFactories();
        RegisterThirdPartyLibraryInformation();

        For<ILocalizedMessageProvider>().Use<LocalizedMessageProvider>();

        // The progress view models carry WPF types (Visibility), which load only on Windows; Mono
        // cannot even compile a method that names them, so they are registered in their own method.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            RegisterProgressViewModels();
        }
        For<IShowCustomQueryCommand>().Use<ShowCustomQueryCommand>();

        // The property service takes the session factory registered elsewhere under the name
        // "Properties". Its OnCreation runs the property initializers under a cross-process mutex.
        For<IPropertyService>().ContainerScoped().Use<SqLitePropertyService>().Ctor<ISessionFactory>()
            .IsNamedInstance("Properties")
            .OnCreation((context, instance) => InitializeApplicationProperties(context, instance));

        For<IInitializeFromPropertyService>().Add<InitializeDefaultDisplayUnits>();
        For<IPropertyInitializer>().Add<PropertyDefaults>();
        For<IArchiveAndRestoreHandler>().ContainerScoped().Add<PropertyServiceArchiveAndRestore>();

        For<ITokenReplacer<DateTime>>().Use<DateTimeTokenReplacer>();

        RegisterStandardFolderLookup();
        For<IWpfTemplateRegistration>().Add<RegisterCommonWpfTemplates>();
        For<IWpfDialogRegistration>().Add<CommonDialogRegistration>();

        // As a singleton, the dialog service runs RegisterKnownDialogs only once, when it is first
        // built.
        ForSingletonOf<IDialogService>().Use<DialogService>()
            .OnCreation((context, dialogService) => RegisterKnownDialogs(context, dialogService));

        ForSingletonOf<GuiAddInSubjectWpfShim>();
        For<IStreamHelper>().Use<StreamHelper>();
        ForSingletonOf<IImportNotifier>().Use<ImportNotifier>();

        For<IOutputFile>().Use<StreamWriterOutputFile>();
        For<IFileSystem>().Use<FileSystem>();

        ForSingletonOf<IApplicationSignalSource>().Use<ApplicationSignalSource>();
    }

    /// <summary>
    /// Kept in its own method so that the WPF-dependent types are touched only when the Windows
    /// check above passes.
    /// </summary>
    private void RegisterProgressViewModels()
    {
        // A singleton named "MainProgress", built with the parameterless constructor. The task
        // runner and the front-end view model both ask for this name, so they share one progress
        // view model.
        For<DualProgressWithCancelViewModel>().Add<DualProgressWithCancelViewModel>().Singleton()
            .SelectConstructor(() => new DualProgressWithCancelViewModel()).Named("MainProgress");
        For<IExclusiveCommunicationTaskRunner>().ContainerScoped().Use<ExclusiveCommunicationTaskRunner>()
            .Ctor<DualProgressWithCancelViewModel>().IsNamedInstance("MainProgress");

        ForSingletonOf<FrontEndViewModel>().Use<FrontEndViewModel>()
            .Ctor<DualProgressWithCancelViewModel>().IsNamedInstance("MainProgress");
    }

    /// <summary>
    /// Hands each handler known to the container to the manager. With none registered, the manager
    /// starts empty.
    /// </summary>
    private static void InitializeArchiveHandlers(StructureMap.IContext c, ArchiveManager archiveManager)
    {
        var handlers = c.GetAllInstances<IArchiveAndRestoreHandler>();

        foreach (var handler in handlers)
        {
            archiveManager.Add(handler);
        }
    }

    private void RegisterKnownDialogs(StructureMap.IContext context, IDialogService instance)
    {
        var registrations = context.GetAllInstances<IWpfDialogRegistration>();

        foreach (var registration in registrations)
        {
            // A failure in one registration is logged and the loop moves on, so the remaining
            // registrations still run and the dialog service is still created.
            try
            {
                registration.RegisterDialogsWith(instance);
            }
            catch (Exception e)
            {
                this.Log().Error("Unable to complete dialog registration.", e);
            }
        }
    }

    /// <summary>
    /// Serializes property initialization across processes through the product mutex for "Common".
    /// Initializers run before post-initialization processing.
    /// </summary>
    private void InitializeApplicationProperties(StructureMap.IContext context, IPropertyService instance)
    {
        using (var mutex = ProductMutexHelper.GetProductMutex("Common"))
        {
            // Waits at most two minutes. On timeout it throws, which makes resolving
            // IPropertyService fail.
            var mutexAcquired = mutex.WaitOne(TimeSpan.FromMinutes(2), false);

            if (!mutexAcquired)
            {
                throw new InvalidOperationException("System mutex took too long to acquire.");
            }

            try
            {
                instance.CallPropertyInitializers(context);
                instance.CallPostInitializationProcessing(context);
            }
            finally
            {
                // Released in finally, so a throwing initializer does not leave the mutex held.
                mutex.ReleaseMutex();
            }
        }
    }

    /// <summary>
    /// Each FolderLookup pairs a StandardFolder value with a delegate, so the path is computed when
    /// looked up rather than at registration. The None entry yields an empty string.
    /// </summary>
    private void RegisterStandardFolderLookup()
    {
        For<FolderLookupBase>().Add(new FolderLookup(StandardFolder.None, () => string.Empty)).Named("None");

        For<FolderLookupBase>()
            .Add(new FolderLookup(StandardFolder.ApplicationAssemblyPath,
                StandardFolderLookup.GetPathFromAssemblyOrCurrentDirectory))
            .Named("ApplicationAssemblyPath");

        For<FolderLookupBase>()
            .Add(new FolderLookup(StandardFolder.SystemPath, () => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData))).Named("SystemPath");

        For<FolderLookupBase>()
            .Add(new FolderLookup(StandardFolder.SystemUserPath, () => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData))).Named("SystemUserPath");

        // System-wide and per-user license folders share the same relative subfolder. One sits
        // under common application data and the other under the user's roaming application data.
        For<FolderLookupBase>()
            .Add(new FolderLookup(StandardFolder.SystemLicensePath,
                () => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "Galtetia\\Licenses\\")))
            .Named("SystemLicensePath");

        For<FolderLookupBase>()
            .Add(new FolderLookup(StandardFolder.UserLicensePath,
                () => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "Galtetia\\Licenses\\")))
            .Named("UserLicensePath");

        For<FolderLookupBase>()
            .Add(new FolderLookup(StandardFolder.DeviceFirmwarePath,
                () =>
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                        "Galtetia\\DeviceFirmware\\"))).Named("DeviceFirmwarePath");

        // StandardFolderLookup receives every FolderLookupBase registered above, gathered into an
        // array each time it is built.
        For<IStandardFolderLookup>().ContainerScoped().Use<StandardFolderLookup>()
            .Ctor<IEnumerable<FolderLookupBase>>()
            .Is(x => x.GetAllInstances<FolderLookupBase>().ToArray());
    }

    /// <summary>
    /// Each reference carries a display name, a URL and an action that opens the URL.
    /// UseShellExecute is needed because .NET Core defaults it to false, and without it
    /// Process.Start cannot open a URL.
    /// </summary>
    private void RegisterThirdPartyLibraryInformation()
    {
        For<IThirdPartyReference>().Add(new ThirdPartyReference(Resources.ApacheLicenseReference, Resources.ApacheUrl, () => Process.Start(new ProcessStartInfo(Resources.ApacheUrl) { UseShellExecute = true })));
        For<IThirdPartyReference>().Add(new ThirdPartyReference("NHibernate", Resources.NHibernateUrl, () => Process.Start(new ProcessStartInfo(Resources.NHibernateUrl) { UseShellExecute = true })));
        For<IThirdPartyReference>().Add(new ThirdPartyReference("StructureMap", Resources.StructureMapUrl, () => Process.Start(new ProcessStartInfo(Resources.StructureMapUrl) { UseShellExecute = true })));
        For<IThirdPartyReference>().Add(new ThirdPartyReference("SQLite", Resources.SQLiteUrl, () => Process.Start(new ProcessStartInfo(Resources.SQLiteUrl) { UseShellExecute = true })));
        For<IThirdPartyReference>().Add(new ThirdPartyReference("CsvHelper", Resources.CsvHelperUrl, () => Process.Start(new ProcessStartInfo(Resources.CsvHelperUrl) { UseShellExecute = true })));
    }

    /// <summary>
    /// Each factory is named, so a caller can pick one by a key such as "And" or "NodeLocked".
    /// ModuleConditionFactory is the default when no name is given.
    /// </summary>
    private void RegisterConditionFactories()
    {
        For<IConditionFactory>().Add<ExpirationConditionFactory>().Named("Expires");
        For<IConditionFactory>().Add<AndConditionFactory>().Named("And");
        For<IConditionFactory>().Add<OrConditionFactory>().Named("Or");
        For<IConditionFactory>().Add<EvaluationConditionFactory>().Named("Evaluation");
        For<IConditionFactory>().Add<LicenseReferenceConditionFactory>().Named("Reference");
        For<IConditionFactory>().Add<NodeLockFactory>().Named("NodeLocked");
        For<IConditionFactory>().Use<ModuleConditionFactory>();

        // EvaluationCondition is built with the IContext named "Machine", which this registry adds
        // only on Windows.
        For<EvaluationCondition>().Use<EvaluationCondition>().Ctor<IContext>().IsNamedInstance("Machine");
        For<NodeLockCondition>().Use<NodeLockCondition>();
    }
}
