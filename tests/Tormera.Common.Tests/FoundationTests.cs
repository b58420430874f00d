using System.Reflection;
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
    }
}
