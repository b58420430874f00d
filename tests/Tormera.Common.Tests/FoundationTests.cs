using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Tormera.Core;
using Tormera.Core.IO;
using Tormera.Core.IO.Arguments;
using Tormera.Core.Util;
using Xunit;

namespace Tormera.Common.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void IsBuiltByOurCompanyAcceptsOurAssembliesOnly()
        {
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
            var collapsed = new DirectoryPath(@"C:\data\old\..\new\.\").Collapse();

            Assert.Equal(@"C:\data\new", collapsed.ToString());
            Assert.True(collapsed == new DirectoryPath(@"C:\data\new"));
            Assert.False(collapsed == new DirectoryPath(@"C:\data\old"));
        }

        [Fact]
        public void ProcessRunnerPassesQuotedArgumentsAndCollectsOutput()
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux)) return;
            var arguments = new ProcessArgumentBuilder();
            arguments.Append(new TextArgument("one"));
            arguments.Append(new QuotedArgument(new TextArgument("two  three")));

            using (var process = new ProcessRunner().Start(new FilePath("/bin/echo"),
                       new ProcessSettings { Arguments = arguments, RedirectStandardOutput = true, Silent = true }))
            {
                Assert.True(process.WaitForExit(10000));
                Assert.Equal(new[] { "one two  three" }, process.GetStandardOutput());
            }
        }

        [Fact]
        public void GetValueOrDefaultGivesTheDefaultWithoutAddingIt()
        {
            var lookup = new Dictionary<string, string> { { "a", "1" } };

            Assert.Equal("1", DictionaryExtensions.GetValueOrDefault(lookup, "a", string.Empty, false));
            Assert.Equal(string.Empty, DictionaryExtensions.GetValueOrDefault(lookup, "b", string.Empty, false));
            Assert.False(lookup.ContainsKey("b"));
        }

        private class Node
        {
            public string Id;
            public List<Node> Items = new List<Node>();
        }

        [Fact]
        public void MapFindsNestedItems()
        {
            var menus = new[] { new Node { Id = "file", Items = { new Node { Id = "open", Items = { new Node { Id = "recent" } } } } } };

            Assert.Equal("recent", menus.Map(n => n.Items, n => n.Id == "recent").FirstOrDefault()?.Id);
            Assert.Null(menus.Map(n => n.Items, n => n.Id == "missing").FirstOrDefault());
        }

        [Fact]
        public void ValidateParameterNamesTheNullParameter()
        {
            string path = null;

            var e = Assert.Throws<ArgumentNullException>(() => ValidateParameter.IsNotNull(() => path));
            Assert.Equal("path", e.ParamName);
        }

        [Fact]
        public void TextHelpersSplitLinesAndSpellOutTimeSpans()
        {
            Assert.Equal(new[] { "a", "b", "c" }, "a\r\n\r\nb\nc\n".SplitOnNewlineRemovingEmptyEntries());
            Assert.Equal("1 day, 2 hours, 1 minute", new TimeSpan(1, 2, 1, 30).ToVerboseString());
        }
    }
}
