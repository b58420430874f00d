// Example host: starts the libraries as a console program does, then uses the property service
// and the default archive naming chain.
using System;
using System.IO;
using Tormera.Common.Licensing;
using Tormera.Common.Registration;
using Tormera.Common.Services;

namespace Tormera.Common.Example
{
    public static class Program
    {
        public const string ApplicationName = "Example";

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Tormera.Common.Example <property> <value> <file> [module]");
                return 2;
            }

            // CommonStartup moves the current directory to the application folder.
            var file = Path.GetFullPath(args[2]);
            if (!File.Exists(file))
            {
                Console.Error.WriteLine("file not found: {0}", file);
                return 2;
            }

            var module = args.Length > 3 ? args[3] : null;
            ConsoleHelper.CommonStartup(AppDomain.CurrentDomain, ApplicationName, module, out var canRun);
            if (!canRun.Value)
            {
                Console.WriteLine("Module {0} is not licensed.", module);
                ObjectFactory.GetNamedInstance<ILicenseManager>(ApplicationName).ShowLicenseView(module);
                return 1;
            }

            var properties = ObjectFactory.GetInstance<IPropertyService>();
            var previous = properties.GetValue(args[0]);
            properties.SetValue(args[0], args[1]);
            Console.WriteLine("{0} = {1} (was {2})", args[0], properties.GetValue(args[0]), previous ?? "not set");

            // The site and station would come from the data file; the example gives fixed ones.
            var parameters = new SimpleMemoryContext();
            parameters.SetValue("File", file);
            parameters.SetValue("DeviceId1", "500");
            parameters.SetValue("DeviceId2", "000");
            parameters.SetValue("DateStarted", File.GetLastWriteTime(file));
            var naming = NetReflectorSerializationHelper.Deserialize<INameHandler>(properties.GetValue<string>("Archive.Naming"));
            Console.WriteLine("Archive name for {0}: {1}", file, naming.FileName(parameters));
            return 0;
        }
    }
}
