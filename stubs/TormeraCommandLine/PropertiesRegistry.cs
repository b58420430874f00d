// Stands in for the host application's part of the properties store (not in this tree): the data
// folder and the NHibernate session factory named "Properties" over <data folder>/Settings.db,
// which CommonRegistry asks for. Found by the container's scan in every program built by us.
using System;
using System.IO;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Mapping.ByCode;
using NHibernate.Tool.hbm2ddl;
using StructureMap;
using Tormera.Common;
using Tormera.Common.Services;

namespace TormeraCommandLine
{
    public class PropertiesRegistry : Registry
    {
        public PropertiesRegistry()
        {
            For<FolderLookupBase>().Add(new FolderLookup(StandardFolder.ApplicationDataPath, DataFolder)).Named("ApplicationDataPath");
            For<ISessionFactory>().Add(c => BuildSessionFactory(Path.Combine(DataFolder(), "Settings.db"))).Named("Properties").Singleton();
        }

        /// <summary>
        /// The data folder: TORMERA_DATA when set, else "Tormera" under the common application data folder.
        /// </summary>
        public static string DataFolder()
        {
            return System.Environment.GetEnvironmentVariable("TORMERA_DATA")
                   ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Tormera");
        }

        /// <summary>
        /// Maps the property classes onto the file's Properties table, creating the table when missing.
        /// </summary>
        public static ISessionFactory BuildSessionFactory(string databaseFile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(databaseFile)));
            var mapper = new ModelMapper();
            mapper.AddMappings(new[] { typeof(PropertyMap), typeof(StringPropertyMap), typeof(IntegerPropertyMap), typeof(BooleanPropertyMap) });

            var configuration = new Configuration();
            configuration.DataBaseIntegration(db =>
            {
                db.Dialect<SQLiteDialect>();
                db.Driver<MonoSqliteDriver>();
                db.ConnectionString = "Data Source=" + databaseFile;
            });
            configuration.AddMapping(mapper.CompileMappingForAllExplicitlyAddedEntities());
            new SchemaUpdate(configuration).Execute(false, true);
            return configuration.BuildSessionFactory();
        }
    }
}
