/*
 * Tests the settings store and the code built on it. Values are written through the container's
 * IPropertyService and read back through a fresh SqLite service on the same file. Other facts seed
 * defaults, archive the settings and restore them with the command-line program, and drive view
 * models that save into a property set. Facts that change the application-wide unit defaults put
 * the previous unit back in finally, because later facts see the same defaults.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Tormera.Common.Conversion;
using Tormera.Common.Converters;
using Tormera.Common.Gui;
using Tormera.Common.Gui.Controller;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.NameHandling;
using Tormera.Common.Services;
using Tormera.Core.IO;
using Tormera.Core.IO.Arguments;
using TormeraCommandLine;
using Xunit;

namespace Tormera.Common.Tests
{
    /// <summary>
    /// The host's part for the tests: the data folder (a temporary one, also seen by the command-line
    /// program the tests start) and the "Properties" session factory. Found by the container's scan.
    /// </summary>
    public class PropertiesTestRegistry : PropertiesRegistry
    {
        // Kept when already set, so the command-line program started by a test (which scans this
        // assembly too) uses the test's folder.
        public static readonly string DataFolder = Environment.GetEnvironmentVariable("TORMERA_DATA")
            ?? Path.Combine(Path.GetTempPath(), "tormera-properties-tests-" + Process.GetCurrentProcess().Id);

        /// <summary>
        /// Runs when the container builds the registry and sets the variable for this process, so
        /// processes started from it see the same folder.
        /// </summary>
        public PropertiesTestRegistry()
        {
            Environment.SetEnvironmentVariable("TORMERA_DATA", DataFolder);
        }
    }

    public class PropertiesTests
    {
        /// <summary>
        /// Looked up in the container on every access; the facts expect it to be backed by
        /// Settings.db in the data folder.
        /// </summary>
        private static IPropertyService Properties => ObjectFactory.GetInstance<IPropertyService>();

        [Fact]
        public void TypedPropertiesAreReadBackFromTheFileByANewService()
        {
            Properties.SetValue("Test.Unit", LengthUnit.Meters);
            Properties.SetValue("Test.Count", 42);
            Properties.SetValue("Test.Flag", true);
            Properties.SetValue("Test.Text", "hello");

            // A separate service on the same Settings.db shows the values reached the file. Enum,
            // int, bool and string each come back typed, and a missing key reads as null.
            var reopened = new SqLitePropertyService(SettingsDatabase.BuildSessionFactory(Path.Combine(PropertiesTestRegistry.DataFolder, "Settings.db")));

            Assert.Equal(LengthUnit.Meters, reopened.GetValue<LengthUnit>("Test.Unit"));
            Assert.Equal(42, reopened.GetValue<int>("Test.Count"));
            Assert.True(reopened.GetValue<bool>("Test.Flag"));
            Assert.Equal("hello", reopened.GetValue<string>("Test.Text"));
            Assert.Null(reopened.GetValue("Test.Missing"));
        }

        [Fact]
        public void CreationSeedsMissingDefaultsOnlyAndAppliesTheDisplayUnits()
        {
            var properties = Properties;
            // Creating the store is expected to have recorded SchemaVersion.Core as 1.
            Assert.Equal(1, properties.GetValue("SchemaVersion.Core"));

            properties.SetValue("Weight", WeightUnit.Tonnes);
            // Seeding the defaults must not overwrite the Tonnes set just before. Applying the
            // display units then makes Tonnes the weight converter's application default, with the
            // key TONNES.
            new PropertyDefaults().InitializePropertiesIn(properties);
            new InitializeDefaultDisplayUnits().InitializeFrom(properties);
            try
            {
                Assert.Equal(WeightUnit.Tonnes, properties.GetValue<WeightUnit>("Weight"));
                Assert.Equal("TONNES", WeightConverterParameter.ApplicationDefaults.Key);
            }
            finally
            {
                // Restores KIPS and applies it again, since the converter default is shared with
                // later facts.
                properties.SetValue("Weight", WeightUnit.KIPS);
                new InitializeDefaultDisplayUnits().InitializeFrom(properties);
            }
        }

        [Fact]
        public void AnArchiveIsListedAndRestoredByTheCommandLineProgram()
        {
            var properties = Properties;
            properties.SetValue("Test.Archived", "before");
            var model = new ArchiveAndRestoreModel(properties);
            // A uniquely named folder under the archive root becomes the archive target.
            var folder = Path.Combine(model.ArchiveFolderRoot.FullPath, "Test " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var archiveManager = ObjectFactory.GetInstance<IArchiveManager>();
            archiveManager.CurrentContext = new ArchiveContext(folder);

            Assert.True(archiveManager.Archive());
            // A fresh model must list the new archive by its folder name.
            Assert.Contains(new ArchiveAndRestoreModel(properties).AvailableArchives.ItemsSource, o => o.ToString() == Path.GetFileName(folder));

            // Changed after archiving, so the restore has something to undo: the value must return
            // to before.
            properties.SetValue("Test.Archived", "after");
            // The arguments are Restore followed by the quoted folder. The program runs silently,
            // and the test waits for it to exit.
            var arguments = new ProcessArgumentBuilder();
            arguments.Append(new TextArgument("Restore"));
            arguments.Append(new QuotedArgument(new TextArgument(folder)));
            // The program lies beside the test assembly (the test host runs from elsewhere).
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TormeraCommandLine.exe");
            ObjectFactory.GetInstance<IProcessRunner>().Start(new FilePath(exe), new ProcessSettings { Silent = true, Arguments = arguments }).WaitForExit();

            // Read back in this process after the other program has restored the archive.
            Assert.Equal("before", properties.GetValue<string>("Test.Archived"));
        }

        [Fact]
        public void DataArchiveSettingsChangesAreSavedToTheProperties()
        {
            // A standalone property set, not the container's store, so the view model's saves can
            // be checked on their own.
            var properties = DataArchiveSettingsWpfController.DefaultArchiveProperties();
            var viewModel = (DataArchiveSettingsWpfViewModel)new DataArchiveSettingsWpfController(properties).DataContext;

            // Each setter is expected to save at once: the naming as text that contains its date
            // format, and the date as a sortable UTC string.
            viewModel.NameHander = new DateNameHandler("{0,2:MM}");
            viewModel.FilesOlderThan = new DateTime(2020, 5, 6);

            Assert.Contains("{0,2:MM}", properties.GetValue<string>("Archive.Naming"));
            Assert.Equal("2020-05-06 00:00:00Z", properties.GetValue<string>("Archive.FilesOlderThanDate"));
        }

        [Fact]
        public void ChangingTheLengthUnitStoresItAndSetsTheConverterDefault()
        {
            var properties = DataArchiveSettingsWpfController.DefaultArchiveProperties();
            // The application-data folder is read from the DataFolder property, which is set to
            // /data just below.
            var lookup = new StandardFolderLookup(new FolderLookupBase[] { new FolderLookup(StandardFolder.None, () => string.Empty), new PropertyBasedFolderLookup(StandardFolder.ApplicationDataPath, properties, "DataFolder") });
            properties.SetValue("DataFolder", "/data");
            var viewModel = new SystemUnitSettingsViewModel(properties, lookup);
            try
            {
                // The root folder is kept as the full path, relative to no folder.
                Assert.Equal("/data", viewModel.RootPath.FullPath);
                // Setting Length must store it and make Meters the length converter's default.
                viewModel.Length = LengthUnit.Meters;

                Assert.Equal(LengthUnit.Meters, properties.GetValue<LengthUnit>("Length"));
                Assert.Equal("Meters", LengthConverterParameter.ApplicationDefaults.Key);
            }
            finally
            {
                // Put back to Feet, because the converter default is shared with later facts.
                viewModel.Length = LengthUnit.Feet;
            }
        }

        [Fact]
        public void TheClockTicksEverySecond()
        {
            // Allows up to three seconds for the first one-second tick.
            using (var ticks = new TimeUpdateService())
            using (var ticked = new ManualResetEventSlim())
            {
                ticks.OneSecond += (s, e) => ticked.Set();
                Assert.True(ticked.Wait(3000));
            }
        }
    }
}
