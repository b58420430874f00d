/*
 * Prepares a console program for work. It binds the exception handler to the app domain, raises
 * the minimum thread count, moves the current directory to the app's base folder and hooks Ctrl-C
 * and Ctrl-Break. It then reports through canRun whether the named module may run.
 */
using log4net;
using Tormera.Common.Conditions;
using Tormera.Common.Licensing;
using Tormera.Core;
using Tormera.Core.ExceptionHandling;
using System;
using System.Threading;

namespace Tormera.Common.Registration;

public static class ConsoleHelper
{
    public static void CommonStartup(AppDomain appDomain, string applicationName, string moduleName,
        out ICondition canRun)
    {
        ExceptionHandler.BindToAppDomain(appDomain).SubmitToFogbugz();

        CommonHelper.SetMinimumThreads();
        // Relative paths then resolve against the executable's folder instead of the launching
        // shell's folder.
        Environment.CurrentDirectory = appDomain.BaseDirectory;

        AttachConsoleShutdownHandler();

        // An empty module name skips licensing and grants a condition built with true. Otherwise
        // the license manager registered under the application name decides.
        if (string.IsNullOrEmpty(moduleName))
        {
            canRun = new SimpleCondition(true);
        }
        else
        {
            var licenseManager = ObjectFactory.GetNamedInstance<ILicenseManager>(applicationName);
            canRun = licenseManager.GetLicenseCondition(moduleName);
        }
    }

    public static void AttachConsoleShutdownHandler()
    {
        Console.CancelKeyPress += ConsoleShutDownHandler;
    }

    private static void ConsoleShutDownHandler(object sender, ConsoleCancelEventArgs e)
    {
	ILog logger = LogManager.GetLogger(typeof(ConsoleHelper));
	
	// For Ctrl-Break the exit with code 1 runs on a separate thread, and Join keeps the handler
	// from returning before the process ends.
	if (e.SpecialKey == ConsoleSpecialKey.ControlBreak)
	{
	    logger.Debug("Ctrl-Break caught and translated into a cooperative shutdown");
	    
	    Thread asynchronousShutDownThread = new(() =>
	    {
		logger.Debug("Asynchronous shutdown started");
		Environment.Exit(1);
	    });

	    asynchronousShutDownThread.Start();
	    asynchronousShutDownThread.Join();
	}
	
	// Ctrl-C starts the exit with code 2 on another thread without waiting, so the handler returns
	// at once. The two codes tell the keys apart.
	if(e.SpecialKey == ConsoleSpecialKey.ControlC)
	{
	    e.Cancel = true; //We don't want to shut down immediately.
	    logger.Debug("Ctrl-C caught and translated into a cooperative shutdown");
	    
	    Thread asynchronousShutDownThread = new(() =>
	    {
		logger.Debug("Asynchronous shutdown started");
		Environment.Exit(2);
	    });

	    asynchronousShutDownThread.Start();
	}
    }
}
