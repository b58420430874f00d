using System;
using System.Collections.Generic;
using System.Linq;

namespace Tormera.Data
{
    /// <summary>
    /// The IDataPersistence interface classes provide a consistent abstraction layer to
    /// allow commonly used data processing and retrieval functionality to be exposed without
    /// depending on a specific underlying technology (first iteration is Db4O).
    /// </summary>
    /// <remarks>On reflection, I am not sure this interface is useful in its current form;
    /// we may want to remove it at a later date.</remarks>
    public interface IDataPersistence
    {
        // Primary NHibernate methods
        bool Store(object item);
        /// <summary>
        /// When evictAfterStoring is true, the item is removed from the session after it is
        /// written.
        /// </summary>
        bool Store(object item, bool evictAfterStoring);
        /// <summary>
        /// Same as Store, but evictAfterSaving controls whether the item leaves the session.
        /// </summary>
        bool Save(object item, bool evictAfterSaving);
        bool Evict(object item);
        /// <summary>
        /// Runs a query string with its named parameters.
        /// </summary>
        IList<T> Retrieve<T>(string query, params QueryParameter[] parameters);

        /// <summary>
        /// Returns a page of results. For example, startingAt 20 with numberOfRecords 10 returns
        /// items 20 to 29.
        /// </summary>
        IList<T> Retrieve<T>(string query, int startingAt, int numberOfRecords,
            params QueryParameter[] parameters);

        /// <summary>
        /// Expected to match at most one item.
        /// </summary>
        TItem RetrieveSingleItem<TItem>(string query, params QueryParameter[] parameters);
        TItem RetrieveSingleItemById<TItem>(object id); // Sometimes you just want to find by ID
        void Delete(object item);
        /// <summary>
        /// Deletes every item in the sequence.
        /// </summary>
        void BulkDelete(IEnumerable<object> items);
        /// <summary>
        /// Runs a statement that changes data and returns an int count.
        /// </summary>
        int Execute(string queryString, params QueryParameter[] parameters);

        /// <summary>
        /// The filter builds a LINQ query over T, which is then run.
        /// </summary>
        IEnumerable<T> Query<T>(Func<IQueryable<T>, IQueryable<T>> withFilter);
        IEnumerable<TResult> Query<T, TResult>(Func<IQueryable<T>, IQueryable<TResult>> withFilter);
        /// <summary>
        /// The filter turns the query into a single value, such as a count.
        /// </summary>
        TResult Query<T, TResult>(Func<IQueryable<T>, TResult> withFilter);
    }
}
