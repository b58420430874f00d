// Stands in for the host application's part of the properties store (not in this tree): the data
// folder and the NHibernate session factory named "Properties" over <data folder>/Settings.db,
// which CommonRegistry asks for. Found by the container's scan in every program built by us.
using System.IO;
using NHibernate;
using StructureMap;
using Tormera.Common;

namespace TormeraCommandLine
{
    public class PropertiesRegistry : Registry
    {
        public PropertiesRegistry()
        {
            For<FolderLookupBase>().Add(new FolderLookup(StandardFolder.ApplicationDataPath, DataFolder)).Named("ApplicationDataPath");
            For<ISessionFactory>().Add(c => SettingsDatabase.BuildSessionFactory(Path.Combine(DataFolder(), "Settings.db"))).Named("Properties").Singleton();
        }

        /// <summary>
        /// The data folder: TORMERA_DATA when set, else "Tormera" under the common application data folder.
        /// </summary>
        public static string DataFolder()
        {
            return System.Environment.GetEnvironmentVariable("TORMERA_DATA")
                   ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Tormera");
        }
    }
}
