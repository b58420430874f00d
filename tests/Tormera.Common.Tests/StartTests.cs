using System;
using Tormera.Common.Conditions;
using Tormera.Common.Registration;
using Xunit;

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
