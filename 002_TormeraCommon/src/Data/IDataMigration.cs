/*
 * Declares one numbered migration step, which runs against an NHibernate session together with a
 * shared migration context.
 */
using NHibernate;

namespace Tormera.Common.Data
{
    public interface IDataMigration
    {
        int StepNumber { get; }
        void Process(ISession session, IDataMigrationContext migrationContext);
    }
}
