/*
 * Tests the file-name handlers against a fixed set of parameters. Handlers nest through
 * InnerHandler or Prepend, each adding a folder, a date part or a name, and FileName runs the
 * whole chain against an IParameterResolver. Other facts cover naming on collision with a real
 * file, XML round trips through NetReflectorSerializationHelper, and the ConfigureNaming control
 * that edits a chain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tormera.Common.Gui;
using Tormera.Common.NameHandling;
using Xunit;

namespace Tormera.Common.Tests
{
    public class NamingTests
    {
        private class Parameters : IParameterResolver
        {
            /// <summary>
            /// The fixed inputs are 13:36 on 8 February 2008, device ids 500 and 000, and an ESN.
            /// Asking for a missing name throws KeyNotFoundException from the dictionary.
            /// </summary>
            public readonly Dictionary<string, object> Values = new Dictionary<string, object> {
                { "File", "in.v1/500.TSF" }, { "DeviceId1", "500" }, { "DeviceId2", "000" },
                { "DateStarted", new DateTime(2008, 2, 8, 13, 36, 0) }, { "ESN", "ABCD1234567890" }
            };

            public object GetValue(string parameterName) => Values[parameterName];

            /// <summary>
            /// Casts the stored object directly, so a typed read must ask for the type that was
            /// stored.
            /// </summary>
            public TType GetValue<TType>(string parameterName) => (TType)Values[parameterName];
        }

        /// <summary>
        /// Gives, from the outer folder to the file: Data, then the site, then the year, then the
        /// long name keeping the original extension.
        /// </summary>
        private static INestedNameHandler Chain() =>
            new ConstantEntryNameHandler(new LongNameHandler { OriginalExtension = true }
                .Prepend(new DateNameHandler(DateNameHandler.YearOnly)).Prepend(new SiteNameHandler()), "Data");

        [Fact]
        public void ChainBuildsFolderAndLongName()
        {
            // Trace: Data, site 500, year 2008, then 500_000_ and the date as 02081336, with TSF
            // taken from File.
            Assert.Equal(Path.Combine("Data", "500", "2008", "500_000_02081336.TSF"), Chain().FileName(new Parameters()));
            // This naming uses the full date with its year, and keeps 1234567890 of the ESN,
            // dropping its first four characters.
            Assert.Equal("500_200802081336_1234567890.TSF", new EsnSiteDateNaming().FileName(new Parameters()));
        }

        [Fact]
        public void DefaultDateFormatTellsMorningFromAfternoon()
        {
            var handler = new DateNameHandler(new OriginalExtensionNameHandler());
            var parameters = new Parameters();
            Assert.Equal("02081336.TSF", handler.FileName(parameters));

            // At 01:36 the hour is written 01, so the 24-hour format keeps 1:36 apart from 13:36.
            parameters.Values["DateStarted"] = new DateTime(2008, 2, 8, 1, 36, 0);
            Assert.Equal("02080136.TSF", handler.FileName(parameters));
        }

        [Fact]
        public void ExistingNameWithoutExtensionUnderDottedFolderGetsCopyNumber()
        {
            // The folder name contains a dot, so the handlers must not take the text after it as
            // the file's extension.
            var folder = Path.Combine(Path.GetTempPath(), "naming.v2-" + Guid.NewGuid().ToString("N"));
            var existing = Path.Combine(folder, "500_000_02081336");
            Directory.CreateDirectory(folder);
            File.WriteAllText(existing, "");
            try {
                foreach (var handler in new INestedNameHandler[] { new UniqueNameHandler(), new RenameAsCopyNameHandler() }) {
                    handler.InnerHandler = new ConstantEntryNameHandler(existing);
                    // Both handlers must leave the existing file alone and append a copy number,
                    // starting at (2).
                    Assert.Equal(existing + " (2)", handler.FileName(new Parameters()));
                }
            } finally {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ChainRoundTripsThroughXml()
        {
            var chain = new RenameAsCopyNameHandler(Chain());
            var xml = NetReflectorSerializationHelper.Serialize(chain);

            var read = NetReflectorSerializationHelper.Deserialize<INameHandler>(xml);

            Assert.IsType<RenameAsCopyNameHandler>(read);
            Assert.True(read.Contains<DateNameHandler>());
            // Serializing what was read must give identical XML.
            Assert.Equal(xml, NetReflectorSerializationHelper.Serialize(read));
            // Asking for a DateNameHandler when the root is a RenameAsCopyNameHandler gives null,
            // whereas an unknown element name throws.
            Assert.Null(NetReflectorSerializationHelper.Deserialize<DateNameHandler>(xml));
            Assert.Throws<TormeraSerializationException>(() => NetReflectorSerializationHelper.Deserialize<INameHandler>("<NoSuchHandler/>"));
            // A ConstantEntryNameHandler without its required LocalName cannot be read.
            Assert.Throws<TormeraSerializationException>(() => NetReflectorSerializationHelper.Deserialize<INameHandler>("<ConstantEntryNameHandler/>"));
        }

        [Fact]
        public void DefaultArchiveNamingReads()
        {
            // The built-in default archive chain must parse. Its outer handler must hold, directly
            // inside it, a ConstantEntryNameHandler for ..\Data.
            var handler = NetReflectorSerializationHelper.Deserialize<INameHandler>(CommonResources.DataArchiveNameHandlingDefault);

            var constant = Assert.IsType<ConstantEntryNameHandler>(((INestedNameHandler)handler).InnerHandler);
            Assert.Equal(@"..\Data", constant.LocalName);
            Assert.True(handler.Contains<LongNameHandler>());
        }

        [Fact]
        public void ConfigureNamingShowsOnlyTheLatestChain()
        {
            // Gives the collision handler a file utility whose application-data folder is the temp
            // path.
            var files = new FileUtility(new StandardFolderLookup(new FolderLookupBase[] {
                new FolderLookup(StandardFolder.None, () => string.Empty),
                new FolderLookup(StandardFolder.ApplicationDataPath, Path.GetTempPath)
            }));
            using (var control = new ConfigureNaming()) {
                control.CollisionResolutionNameHandler = new UniqueNameHandler(null, files);
                control.AddSelectableNameHandler("Site", new SiteNameHandler());
                control.AddSelectableNameHandler("Year", new DateNameHandler(DateNameHandler.YearOnly));
                INameHandler changed = null;
                control.NamingChanged += (s, e) => changed = control.NameHandler;
                // Before any chain is set, the control offers a default whose inner constant entry
                // is ..\Data.
                Assert.Equal(@"..\Data", ((ConstantEntryNameHandler)((INestedNameHandler)control.NameHandler).InnerHandler).LocalName);

                // Loaded without a collision layer, so the control switches to overwrite.
                control.NameHandler = new ConstantEntryNameHandler(new SiteNameHandler(), "Data");
                // The second chain replaces the first, so only the date handler remains.
                control.NameHandler = new ConstantEntryNameHandler(new DateNameHandler(DateNameHandler.YearOnly), "Data");

                Assert.True(control.Overwrite);
                Assert.True(control.NameHandler.Contains<DateNameHandler>());
                Assert.False(control.NameHandler.Contains<SiteNameHandler>());

                // Turning overwrite off raises NamingChanged with a UniqueNameHandler around the
                // chain. DummyParameterResolver is expected to give the year 2007.
                control.Overwrite = false;
                Assert.IsType<UniqueNameHandler>(changed);
                Assert.Equal(Path.Combine("Data", "2007"), changed.FileName(new DummyParameterResolver()));

                // PRN alone is a reserved device name on Windows, and the control must report the
                // chain as invalid.
                control.NameHandler = new ConstantEntryNameHandler("PRN");
                Assert.False(control.IsValid());
            }
        }
    }
}
