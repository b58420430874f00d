// Stands in for the product's TormeraCommandLine.exe (not in this tree). It does the two jobs the
// library starts it for: "Restore <archive>" and "migrate-settings-from <old data folder>".
using System;
using System.IO;
using System.Linq;
using Tormera.Common;
using Tormera.Common.Services;

namespace TormeraCommandLine
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: TormeraCommandLine Restore <archive folder> | migrate-settings-from <old data folder>");
                return 2;
            }

            if (string.Equals(args[0], "Restore", StringComparison.OrdinalIgnoreCase))
            {
                var archiveManager = ObjectFactory.GetInstance<IArchiveManager>();
                archiveManager.CurrentContext = new ArchiveContext(args[1]);
                var restored = archiveManager.Restore();
                Console.WriteLine(restored ? "Restored " + args[1] : "Restore failed: " + args[1]);
                return restored ? 0 : 1;
            }

            if (string.Equals(args[0], "migrate-settings-from", StringComparison.OrdinalIgnoreCase))
            {
                // Every property of the old folder's store is written into the current one.
                var oldProperties = new SqLitePropertyService(SettingsDatabase.BuildSessionFactory(Path.Combine(args[1], "Settings.db"))).ToList();
                var properties = ObjectFactory.GetInstance<IPropertyService>();
                foreach (var property in oldProperties)
                {
                    properties.SetValue(property.Key, property.ValueAsObject);
                }
                Console.WriteLine("Migrated {0} settings from {1}", oldProperties.Count, args[1]);
                return 0;
            }

            Console.Error.WriteLine("Unknown command " + args[0]);
            return 2;
        }
    }
}
