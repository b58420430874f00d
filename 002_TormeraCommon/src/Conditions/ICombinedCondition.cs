using System.Collections.Generic;

namespace Tormera.Common.Conditions
{
    /// <summary>
    /// A condition whose Value is made from the conditions it holds. It can be enumerated to list
    /// them.
    /// </summary>
    public interface ICombinedCondition : ICondition, IEnumerable<ICondition>
    {
        void Add(ICondition condition);
        /// <summary>
        /// Adds every condition in the sequence.
        /// </summary>
        void Add(IEnumerable<ICondition> conditions);

        /// <summary>
        /// Removes the condition provided from this combined condition.
        /// </summary>
        /// <param name="condition">The condition to remove from this combined condition.</param>
        /// <returns><c>True</c> if the condition was found and removed, otherwise <c>False</c>.</returns>
        bool Remove(ICondition condition);

        /// <summary>
        /// Removes all conditions for this combined condition.
        /// </summary>
        int RemoveAll();
    }
}
