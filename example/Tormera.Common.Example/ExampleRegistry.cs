// What Tormera.Common asks of its host: the licence manager named after the application, the
// application data folder and the "Properties" session factory over Settings.db in it.
using System.IO;
using NHibernate;
using StructureMap;
using Tormera.Common.Licensing;
using TormeraCommandLine;

namespace Tormera.Common.Example
{
    public class ExampleRegistry : Registry
    {
        private static readonly string DataFolder = Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Tormera", Program.ApplicationName);

        public ExampleRegistry()
        {
            For<ILicenseManager>().Add<LicenseManager>()
                .Ctor<string>("productPartNumber").Is("EXAMPLE-0001")
                .Ctor<string>("defaultLicense").Is(string.Empty)
                .Named(Program.ApplicationName);
            For<FolderLookupBase>().Add(new FolderLookup(StandardFolder.ApplicationDataPath, () => DataFolder)).Named("ApplicationDataPath");
            For<ISessionFactory>().Add(c => SettingsDatabase.BuildSessionFactory(Path.Combine(DataFolder, "Settings.db"))).Named("Properties").Singleton();
        }
    }
}
