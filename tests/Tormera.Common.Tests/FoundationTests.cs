/*
 * Each fact checks one foundation helper on its own, with no state shared between them. The
 * helpers are an assembly-origin check, path collapsing with value equality, renaming of event
 * args, a notifying dictionary whose removals can be vetoed, and the timestamp on a validation
 * failure.
 */
using System;
using System.Reflection;
using Tormera.Common.Collections;
using Tormera.Core;
using Tormera.Core.IO;
using Xunit;

namespace Tormera.Common.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void IsBuiltByOurCompanyAcceptsOurAssembliesOnly()
        {
            // The first three assemblies are the product's and this test's own. The log4net and
            // StructureMap assemblies must be refused, and a null assembly is expected to give
            // false rather than throw.
            Assert.True(typeof(ObjectFactory).Assembly.IsBuiltByOurCompany());
            Assert.True(typeof(Tormera.Common.WPF.Properties.Resources).Assembly.IsBuiltByOurCompany());
            Assert.True(typeof(FoundationTests).Assembly.IsBuiltByOurCompany());
            Assert.False(typeof(log4net.ILog).Assembly.IsBuiltByOurCompany());
            Assert.False(typeof(StructureMap.Container).Assembly.IsBuiltByOurCompany());
            Assert.False(((Assembly)null).IsBuiltByOurCompany());
        }

        [Fact]
        public void DirectoryPathCollapsesDotsAndComparesByValue()
        {
            // Trace: old followed by .. cancels out, the single dot is dropped and the trailing
            // separator removed, leaving C:\data\new.
            var collapsed = new DirectoryPath(@"C:\data\old\..\new\.\").Collapse();

            Assert.Equal(@"C:\data\new", collapsed.ToString());
            Assert.True(collapsed == new DirectoryPath(@"C:\data\new"));
            Assert.False(collapsed == new DirectoryPath(@"C:\data\old"));
        }

        [Fact]
        public void PrependNameLeavesTheOriginalArgsUnchanged()
        {
            var args = new SettingChangeEventArgs("Child", 1);

            // PrependName is expected to return new args each time, so the two calls do not build
            // on each other and the original Name stays Child.
            Assert.Equal("Parent.Child", args.PrependName("Parent").Name);
            Assert.Equal("Other.Child", args.PrependName("Other").Name);
            Assert.Equal("Child", args.Name);
        }

        [Fact]
        public void ClearKeepsTheEntriesWhoseRemovalIsCancelled()
        {
            var dictionary = new DictionaryWithNotification<string, string> { { "kept", "1" }, { "gone", "2" } };
            var asked = 0;
            // Only the kept key is vetoed. With two entries Clear may ask at most twice, so the
            // counter fails the test if Clear asks again for the entry it was refused.
            dictionary.BeforeRemove += (s, e) =>
            {
                e.Cancel = e.Key == "kept";
                Assert.True(++asked <= 2, "Clear asks again for an entry it was refused");
            };

            dictionary.Clear();

            Assert.Equal(new[] { "kept" }, dictionary.Keys);
        }

        [Fact]
        public void AValidationFailureIsStampedWithItsLoggingTime()
        {
            // Taken before construction, so the stamp must fall between two UTC readings that
            // bracket the constructor.
            var before = DateTime.UtcNow;
            var failure = new LoggableValidationFailure("Tormera.FoundationTests", "Any", ValidationFailureSeverity.Warning);

            Assert.InRange(failure.LoggedAt, before, DateTime.UtcNow);
        }
    }
}
