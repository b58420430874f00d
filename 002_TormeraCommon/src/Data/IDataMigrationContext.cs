/*
 * Gives migration steps a primary progress view model and an NHibernate session factory, and also
 * acts as a command processor.
 */
using NHibernate;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Data
{
    public interface IDataMigrationContext : ICommandProcessor
    {
        ProgressViewModel PrimaryProgress { get; }
        ISessionFactory SessionFactory { get; }
    }
}
