/*
 * Exercises the file, timing, lookup, collection and event helpers of Tormera.Common one test at a
 * time. Each test that touches disk makes its own folder through NewFolder, so no test sees
 * another's files. The FileUtility tests resolve names through a two-entry folder lookup built in
 * NewFileUtility. Watcher, trigger and mutex tests depend on real threads and sleeps, so their
 * assertions are timed against the quiet and due times they set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Tormera.Common.Collections;
using Tormera.Common.IO;
using Tormera.Common.Metadata;
using Tormera.Common.Registration;
using Tormera.Common.Text;
using Xunit;

namespace Tormera.Common.Tests
{
    public class FilesTests
    {
        private static readonly char Sep = Path.DirectorySeparatorChar;

        /// <summary>
        /// The "N" format gives a GUID with no dashes, so each call yields a new, empty folder
        /// under the temp path.
        /// </summary>
        private static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "files-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Only None (as an empty string) and ApplicationDataPath (as the given folder) can be
        /// resolved; the tests below expect relative names such as "a.txt" to be found under
        /// applicationData.
        /// </summary>
        private static FileUtility NewFileUtility(string applicationData)
        {
            return new FileUtility(new StandardFolderLookup(new FolderLookupBase[]
            {
                new FolderLookup(StandardFolder.None, () => string.Empty),
                new FolderLookup(StandardFolder.ApplicationDataPath, () => applicationData)
            }));
        }

        /// <summary>
        /// Timeline: both files are written at t=0 and a is appended at t≈0.5 s. The check at t≈1 s
        /// comes before 2 s of quiet has passed since t≈0.5, so nothing may have been raised yet.
        /// By t≈5.5 s each path must have been raised exactly once, although a changed twice.
        /// </summary>
        [Fact]
        public void Watcher_RaisesOneEventPerPathOnceQuiet()
        {
            var folder = NewFolder();
            var seen = new ConcurrentQueue<string>();
            // A 2 s quiet time: nothing is due yet when the test looks 1 s after writing.
            using (var watcher = new DelayedFileWatcher(folder + Sep, 2))
            {
                // The events arrive while the test thread sleeps, so they come from another
                // thread; hence the concurrent queue.
                watcher.WatchedFileChanged += (s, e) => seen.Enqueue(e.FullPath);
                var a = Path.Combine(folder, "a.txt");
                var b = Path.Combine(folder, "b.txt");
                File.WriteAllText(a, "1");
                File.WriteAllText(b, "1");
                Thread.Sleep(500);
                File.AppendAllText(a, "2");
                Thread.Sleep(500);
                Assert.Empty(seen);
                Thread.Sleep(4500);

                // The paths are sorted because the order in which the two files are raised is not
                // fixed.
                Assert.Equal(new[] { a, b }, seen.OrderBy(p => p).ToArray());
            }
        }

        /// <summary>
        /// b.txt exists beside the watched file before the watcher starts, and ProcessExistingFiles
        /// must report only a.txt.
        /// </summary>
        [Fact]
        public void Watcher_ProcessesOnlyTheWatchedFileOfExistingOnes()
        {
            var folder = NewFolder();
            var seen = new ConcurrentQueue<string>();
            var a = Path.Combine(folder, "a.txt");
            File.WriteAllText(a, "1");
            File.WriteAllText(Path.Combine(folder, "b.txt"), "1");
            using (var watcher = new DelayedFileWatcher(a))
            {
                watcher.WatchedFileChanged += (s, e) => seen.Enqueue(e.FullPath);
                watcher.ProcessExistingFiles();
                Thread.Sleep(2000);

                Assert.Equal(new[] { a }, seen.ToArray());
            }
        }

        /// <summary>
        /// The second trigger's due time is 5 s in the past and it must still fire. Neither trigger
        /// is kept in a variable, so both must fire without the test holding a reference.
        /// </summary>
        [Fact]
        public void TimeBasedTrigger_FiresOnceAfterItsDueTime()
        {
            var fired = new ConcurrentQueue<DateTime>();
            var due = DateTime.UtcNow.AddMilliseconds(300);
            var args = new EventArgs();
            object receivedArgs = null;
            new TimeBasedTrigger(due, args).Triggered += (s, e) => { receivedArgs = e; fired.Enqueue(DateTime.UtcNow); };
            new TimeBasedTrigger(DateTime.UtcNow.AddSeconds(-5)).Triggered += (s, e) => fired.Enqueue(DateTime.MinValue);
            Thread.Sleep(1000);

            Assert.Equal(2, fired.Count);
            // The past trigger enqueues DateTime.MinValue, so the maximum is the future trigger's
            // firing time, and it must not be earlier than due.
            Assert.True(fired.Max() >= due);
            Assert.Same(args, receivedArgs);
        }

        [Fact]
        public void FileUtility_PathsExistUniqueCopyMoveDeleteInUse()
        {
            var folder = NewFolder();
            var utility = NewFileUtility(folder);
            var file = Path.Combine(folder, "a.txt");
            File.WriteAllText(file, "x");

            // Worked paths: from folder/sub the file is "../a.txt"; from the application data
            // folder it is "./a.txt"; and because a.txt already exists, the unique path is "a
            // (2).txt".
            Assert.Equal(file, utility.GetAbsolutePath("a.txt", StandardFolder.ApplicationDataPath));
            Assert.Equal(".." + Sep + "a.txt", utility.GetRelativePathToFolder(file, Path.Combine(folder, "sub")));
            Assert.Equal("." + Sep + "a.txt", utility.GetRelativePath(file, StandardFolder.ApplicationDataPath));
            Assert.True(utility.Exists("a.txt") && utility.Exists(folder));
            Assert.Equal(Path.Combine(folder, "a (2).txt"), utility.GetUniquePath(file));

            var copy = Path.Combine(folder, "x", "y", "b.txt");
            // Neither x nor x/y exists yet, so the copy must create both folders. The move then
            // creates z in the same way.
            utility.CopyFileCreatingFolderIfNecessary(file, copy, false);
            var moved = Path.Combine(folder, "z", "c.txt");
            utility.MoveFileCreatingFolderIfNecessary(copy, moved);
            Assert.True(File.Exists(moved) && !File.Exists(copy));
            // The source was already moved away, so a second move must fail with an IOException or
            // a subclass of it.
            Assert.ThrowsAny<IOException>(() => utility.MoveFileCreatingFolderIfNecessary(copy, moved));
            // The target's parent folder would be the file a.txt itself, so the folder cannot be
            // created and the copy must fail.
            Assert.ThrowsAny<IOException>(() => utility.CopyFileCreatingFolderIfNecessary(file, Path.Combine(file, "b.txt"), false));

            // Opening with FileShare.None keeps any other open from succeeding, which FileUtility
            // must report as in use. Once the stream is disposed, it must not.
            using (new FileStream(moved, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.True(utility.FileInUse(moved));
            }
            Assert.False(utility.FileInUse(moved));

            // Delete takes a name relative to the standard folder; here it resolves to the same
            // file as moved.
            utility.Delete("z" + Sep + "c.txt", StandardFolder.ApplicationDataPath);
            Assert.False(File.Exists(moved));
        }

        [Fact]
        public void FileUtility_FileInUseIsFalseForAFolder()
        {
            Assert.False(NewFileUtility(NewFolder()).FileInUse(NewFolder()));
        }

        [Fact]
        public void StandardFolderLookup_ResolvesTheRegisteredFolders()
        {
            // This uses the real CommonRegistry rather than the two-entry lookup from
            // NewFileUtility.
            var lookup = new StructureMap.Container(new CommonRegistry()).GetInstance<IStandardFolderLookup>();

            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                lookup.GetStandardFolderPath(StandardFolder.SystemPath));
            // The expected suffix is a literal backslash, not Sep.
            Assert.EndsWith("Licenses" + "\\", lookup.GetStandardFolderPath(StandardFolder.UserLicensePath));
            Assert.Equal(StandardFolder.ApplicationAssemblyPath, lookup.GetValue(StandardFolder.ApplicationAssemblyPath).Folder);
            // The lookup is expected to throw for SiteDataRootPath rather than return an empty
            // path.
            Assert.Throws<InvalidOperationException>(() => lookup.GetValue(StandardFolder.SiteDataRootPath));
        }

        [Fact]
        public void ResourceHelper_TemporaryFileHoldsTheDataUntilDisposed()
        {
            string name;
            // The test expects the bytes to be on disk while the object is alive and the file to
            // be gone after Dispose.
            using (var temporary = ResourceHelper.SaveToTemporaryFile(new byte[] { 1, 2, 3 }))
            {
                name = temporary.FullName;
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(name));
            }

            Assert.False(File.Exists(name));
        }

        [Fact]
        public void ResourceHelper_ExtractsAnEmbeddedResource()
        {
            var assembly = typeof(FileUtility).Assembly;
            // First() requires the assembly to embed at least one resource.
            var id = assembly.GetManifestResourceNames().First();
            // The "new" folder does not exist, so ExtractResourceToFile must create it. Only the
            // lengths of resource and file are compared.
            var output = Path.Combine(NewFolder(), "new", "res.bin");

            ResourceHelper.ExtractResourceToFile(assembly, id, output);

            Assert.Equal(assembly.GetManifestResourceStream(id).Length, new FileInfo(output).Length);
        }

        /// <summary>
        /// Accepts only .txt names, records each one, and returns the callback's result. For any
        /// other extension it returns false so that another loader can be tried.
        /// </summary>
        private class TextLoader : IFileLoader
        {
            public readonly List<string> Loaded = new List<string>();
            public bool Load(string filename, FileLoaderDelegate callback)
            {
                if (Path.GetExtension(filename) != ".txt") return false;
                Loaded.Add(filename);
                return callback(filename);
            }
            public string Identifier => "txt";
            public string FilterString => "Text (*.txt)|*.txt";
        }

        [Fact]
        public void MultipleFileLoader_LoadsEveryWildcardMatch()
        {
            var folder = NewFolder();
            File.WriteAllText(Path.Combine(folder, "1.txt"), "");
            File.WriteAllText(Path.Combine(folder, "2.txt"), "");
            File.WriteAllText(Path.Combine(folder, "3.dat"), "");
            var text = new TextLoader();
            var loader = new MultipleFileLoader();
            loader.Add(text);

            // "*.*" matches all three files, but only the two .txt files reach TextLoader. Load
            // still returns true.
            Assert.True(loader.Load(Path.Combine(folder, "*.*"), f => true));
            Assert.Equal(2, text.Loaded.Count);
            // No added loader accepts .dat, so loading it alone gives false.
            Assert.False(loader.Load(Path.Combine(folder, "3.dat"), f => true));
            // The combined filter is each loader's filter followed by an "All files" entry.
            Assert.Equal("Text (*.txt)|*.txt|All files (*.*)|*.*", loader.FilterString);
        }

        [Fact]
        public void ImportNotifier_AnnouncesEachImportAndCompletion()
        {
            var notifier = new ImportNotifier();
            var log = new List<string>();
            notifier.FileImported += (s, e) => log.Add(e.From + ">" + e.To);
            notifier.ImportComplete += (s, e) => log.Add("done");

            notifier.Imported("a", "b");
            notifier.Complete();

            // Each import is announced before completion, in the order the calls were made.
            Assert.Equal(new[] { "a>b", "done" }, log);
        }

        [Fact]
        public void OutputFiles_WriteLinesToFileAndMemory()
        {
            var file = Path.Combine(NewFolder(), "out", "log.txt");
            using (var output = new StreamWriterOutputFile())
            {
                // The "out" folder does not exist yet. The second Open passes true to append, so
                // "one" survives and both lines are read back.
                output.Open(file);
                output.WriteLine("one");
                output.Close();
                output.Open(file, true);
                output.WriteLine("two");
                output.Close();
            }
            Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(file));

            var writer = new WrappedStringWriter();
            writer.WriteLine("a");
            writer.WriteLine("");
            writer.WriteLine("b");
            // Three lines are written, but the empty one does not appear in Lines.
            Assert.Equal(new[] { "a", "b" }, writer.Lines);
        }

        [Fact]
        public void Metadata_DefaultCommandLineAndConsolidated()
        {
            var consolidated = new ConsolidatedMetadataProvider();
            var metadata = consolidated.GetUpdatedMetadata(new JObject { ["SiteId"] = "500" });
            // The test expects the Name key to be derived from the SiteId it was given.
            Assert.Equal("500-000000000000", (string)metadata[WellKnownMetadataKey.Name]);

            // /bin/cat copies its input to its output, so the test expects the metadata sent to
            // the process to be read back unchanged.
            var echoed = new CommandLineMetadataProvider("/bin/cat").GetUpdatedMetadata(new JObject { ["City"] = "Bonn" });
            Assert.Equal("Bonn", (string)echoed["City"]);

            var failed = new CommandLineMetadataProvider("/no/such/provider").GetUpdatedMetadata(new JObject());
            // A missing executable gives an error entry in the returned metadata instead of an
            // exception.
            Assert.Equal("ProcessException", (string)failed["Errors"][0]["ErrorId"]);
        }

        [Fact]
        public void ProductMutex_IsExclusiveAcrossThreads()
        {
            using (var mutex = ProductMutexHelper.GetProductMutex("FilesTests"))
            {
                Assert.True(mutex.WaitOne(TimeSpan.FromSeconds(1), false));
                var other = true;
                // The second handle asks for the same name while the first is held, so its 100 ms
                // wait must time out.
                var thread = new Thread(() =>
                {
                    using (var second = ProductMutexHelper.GetProductMutex("FilesTests"))
                    {
                        other = second.WaitOne(TimeSpan.FromMilliseconds(100), false);
                    }
                });
                thread.Start();
                thread.Join();
                // The mutex is released only after Join, so the other thread's wait always happens
                // while it is held.
                mutex.ReleaseMutex();
                Assert.False(other);
            }
        }

        [Fact]
        public void ProductMutex_AbandonedByItsOwnerIsAcquired()
        {
            // This thread ends while holding the mutex and never releases it, which leaves it
            // abandoned.
            var thread = new Thread(() => ProductMutexHelper.GetProductMutex("FilesAbandoned").WaitOne(TimeSpan.FromSeconds(1), false));
            thread.Start();
            thread.Join();
            using (var mutex = ProductMutexHelper.GetProductMutex("FilesAbandoned"))
            {
                Assert.True(mutex.WaitOne(TimeSpan.FromSeconds(1), false));
                mutex.ReleaseMutex();
            }
        }

        [Fact]
        public void MovingAverage_AveragesTheLastValues()
        {
            // Window of 2. After one value Current is still null. After 1, 3 and 5 only 3 and 5
            // remain, and (3+5)/2 = 4.
            var average = new MovingAverage(2);
            average.Append(1);
            Assert.Null(average.Current);
            average.Append(3);
            average.Append(5);
            Assert.Equal(4, average.Current);
        }

        [Fact]
        public void Mapping_UsesInvariantNumbersInAnyCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 51.5 as "51,5", so the URL shows whether the numbers are formatted
            // invariantly. The culture is restored in finally so that later code on this thread is
            // unaffected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("https://www.google.com/maps?q=51.5,-0.12&t=h&z=19", Mapping.GetMapUrl(51.5, -0.12));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private class Named
        {
            public string Name { get; set; }
            public int Size { get; set; }
        }

        [Fact]
        public void PropertyCopierAndComparer_WorkOnSameNamedProperties()
        {
            var first = new Named { Name = "a", Size = 1 };
            var second = new Named();
            // Only properties with the same name are copied; Size 1 and Name "a" both reach
            // second.
            new PropertyCopier<Named, Named>(first, second).Copy();

            Assert.Equal("a", second.Name);
            Assert.True(new PropertyComparer<Named, Named>(first, second).IsMatch());
            // The null check happens in the constructor, before any comparison.
            Assert.Throws<ArgumentNullException>(() => new PropertyComparer<Named, Named>(first, null));
        }

        [Fact]
        public void DictionaryWithNotification_RemovePairNeedsTheValue()
        {
            var dictionary = new DictionaryWithNotification<string, string>();
            var removed = new List<string>();
            dictionary.Removed += (s, e) => removed.Add(e.Key);
            dictionary.Add("k", "v");

            // The key matches but the value does not, so nothing is removed and Removed is not
            // raised.
            Assert.False(dictionary.Remove(new KeyValuePair<string, string>("k", "other")));
            Assert.True(dictionary.ContainsKey("k"));
            Assert.True(dictionary.Remove(new KeyValuePair<string, string>("k", "v")));
            Assert.Equal(new[] { "k" }, removed);
        }

        [Fact]
        public void KeyedItemDictionary_KeysItemsByTheirMapping()
        {
            // Each item is keyed by its length: "a" under 1 and "bbb" under 3.
            var dictionary = new KeyedItemDictionary<int, string>(s => s.Length);
            dictionary.Add(new[] { "a", "bbb" });

            Assert.Equal("bbb", dictionary[3]);
        }

        [Fact]
        public void MonitoredList_RaisesListChanged()
        {
            var list = new MonitoredList("Imports");
            var changes = 0;
            list.ListChanged += (s, e) => changes++;
            list.Add(new MonitoredListTextEntry("x"));

            Assert.Equal(1, changes);
            Assert.Equal("x", list[0].ToString());
        }

        [Fact]
        public void EventHelper_RaisesAndPropagatesOrSwallowsExceptions()
        {
            EventHandler handler = (s, e) => throw new InvalidOperationException();

            // With the default arguments the handler's exception reaches the caller. With false as
            // the third argument it must be swallowed.
            Assert.Throws<InvalidOperationException>(() => handler.Raise(this));
            handler.Raise(this, null, false);
        }

        /// <summary>
        /// Raises status before progress from a single Report call, so one call feeds both relay
        /// handlers.
        /// </summary>
        private class Reporter : IStatusProvider, IProgressProvider
        {
            public event EventHandler<StatusEventArgs> OnStatusUpdate;
            public event EventHandler<ProgressEventArgs> OnProgressUpdate;
            public void Report(string message, ProgressEventArgs progress)
            {
                OnStatusUpdate?.Invoke(this, new StatusEventArgs(message));
                OnProgressUpdate?.Invoke(this, progress);
            }
        }

        [Fact]
        public void ProgressAndStatusPropagation_RelaysFromBoundSources()
        {
            var reporter = new Reporter();
            object statusSender = null;
            string message = null;
            var progressCount = 0;
            // The constructor binds to reporter, and the relayed sender must be reporter itself
            // rather than the relay.
            var relay = new ProgressAndStatusPropagation((s, e) => { statusSender = s; message = e.Message; },
                (s, e) => progressCount++, reporter);

            reporter.Report("working", null);
            relay.UnbindFromEvents(reporter);
            // After unbinding, this report reaches neither handler, so message stays "working" and
            // the progress count stays 1. A null progress argument is still counted.
            reporter.Report("ignored", null);

            Assert.Same(reporter, statusSender);
            Assert.Equal("working", message);
            Assert.Equal(1, progressCount);
        }

        [Fact]
        public void DateTimeTokenReplacer_FormatsEachToken()
        {
            var replacer = new DateTimeTokenReplacer();

            // Each braced token is a DateTime format string: {yyyyMMdd} gives 20080213 and {HHmm}
            // gives 1336 in 24-hour time.
            Assert.Equal("log_20080213_1336.txt",
                replacer.ReplaceKnownTokens("log_{yyyyMMdd}_{HHmm}.txt", new DateTime(2008, 2, 13, 13, 36, 0)));
        }
    }
}
