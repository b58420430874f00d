using System;
using Tormera.Common.Conditions;
using Tormera.Common.Registration;
using Xunit;

// Several test classes create WinForms controls, and Mono's text rendering is not safe across
// threads: the tests of this assembly run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tormera.Common.Tests
{
    public class StartTests
    {
        [Fact]
        public void ConsoleStartupWithoutModuleCanRunAndContainerResolvesFileUtility()
        {
            ConsoleHelper.CommonStartup(AppDomain.CurrentDomain, "StartTests", "", out ICondition canRun);

            Assert.True(canRun.Value);
            Assert.IsType<FileUtility>(ObjectFactory.GetInstance<IFileUtility>());
        }
    }
}
