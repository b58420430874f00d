// Stands in for the host application's SQLite driver choice: NHibernate has no driver for Mono's
// Mono.Data.Sqlite (Debian libmono-sqlite4.0-cil over libsqlite3-0). It is loaded by name from the GAC.
using NHibernate.Driver;

namespace TormeraCommandLine
{
    /// <summary>
    /// NHibernate driver for Mono.Data.Sqlite, with the same settings as NHibernate's SQLite20Driver.
    /// </summary>
    public class MonoSqliteDriver : ReflectionBasedDriver
    {
        public MonoSqliteDriver()
            : base("Mono.Data.Sqlite",
                "Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756",
                "Mono.Data.Sqlite.SqliteConnection",
                "Mono.Data.Sqlite.SqliteCommand")
        {
        }

        public override bool UseNamedPrefixInSql => true;
        public override bool UseNamedPrefixInParameter => true;
        public override string NamedPrefix => "@";
        public override bool SupportsMultipleOpenReaders => false;
        public override bool SupportsMultipleQueries => true;
        public override bool SupportsNullEnlistment => false;
        public override bool HasDelayedDistributedTransactionCompletion => true;
    }
}
