// What Tormera.Common asks of its host: the licence manager named after the application, the
// application data folder and the "Properties" session factory over Settings.db in it.
using System;
using System.IO;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Mapping.ByCode;
using NHibernate.Tool.hbm2ddl;
using StructureMap;
using Tormera.Common.Licensing;
using Tormera.Common.Services;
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
            For<ISessionFactory>().Add(c => BuildSessionFactory()).Named("Properties").Singleton();
        }

        private static ISessionFactory BuildSessionFactory()
        {
            Directory.CreateDirectory(DataFolder);
            var mapper = new ModelMapper();
            mapper.AddMappings(new[] { typeof(PropertyMap), typeof(StringPropertyMap), typeof(IntegerPropertyMap), typeof(BooleanPropertyMap) });

            var configuration = new Configuration();
            configuration.DataBaseIntegration(db =>
            {
                db.Dialect<SQLiteDialect>();
                db.Driver<MonoSqliteDriver>();
                db.ConnectionString = "Data Source=" + Path.Combine(DataFolder, "Settings.db");
            });
            configuration.AddMapping(mapper.CompileMappingForAllExplicitlyAddedEntities());
            new SchemaUpdate(configuration).Execute(false, true);
            return configuration.BuildSessionFactory();
        }
    }
}
