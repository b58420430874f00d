/*
 * Starts a service process the same way ConsoleHelper does, except that it hooks no console keys.
 * It also always asks the license manager named by the application for the module's condition,
 * even when the module name is empty.
 */
using Tormera.Common.Conditions;
using Tormera.Common.Licensing;
using Tormera.Core;
using Tormera.Core.ExceptionHandling;
using System;

namespace Tormera.Common.Registration
{
    public static class ServiceHelper
    {
        public static void CommonStartup(AppDomain appDomain, string applicationName, string moduleName, out ICondition canRun)
        {
            ExceptionHandler.BindToAppDomain(appDomain).SubmitToFogbugz();
            CommonHelper.SetMinimumThreads();
            Environment.CurrentDirectory = appDomain.BaseDirectory;

            var licenseManager = ObjectFactory.GetNamedInstance<ILicenseManager>(applicationName);
            canRun = licenseManager.GetLicenseCondition(moduleName);
        }
    }
}
