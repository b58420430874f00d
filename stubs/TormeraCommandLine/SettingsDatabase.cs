// Stands in for the host application's properties store: the NHibernate session factory over a
// Settings.db file, shared by the command-line stand-in and the example (linked there).
using System.IO;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Mapping.ByCode;
using NHibernate.Tool.hbm2ddl;
using Tormera.Common.Services;

namespace TormeraCommandLine
{
    public static class SettingsDatabase
    {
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
