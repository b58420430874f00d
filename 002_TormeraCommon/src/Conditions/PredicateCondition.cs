/*
 * Derives a condition value from a predicate applied to one object. The predicate is re-run when
 * EvaluateAgainst is assigned or when EvaluateCondition is called explicitly, and ValueChanged
 * fires only when the result differs from the cached one.
 */
using System;

namespace Tormera.Common.Conditions
{
    public class PredicateCondition<T> : ICondition
    {
        private readonly Predicate<T> _predicate;
        private T _evaluateAgainst;
        /// <summary>
        /// Starts false, so a predicate that is true for the constructor's argument raises
        /// ValueChanged during construction.
        /// </summary>
        private bool _currentValue;

        public event EventHandler ValueChanged;

        public PredicateCondition(Predicate<T> predicate, T evaluateAgainst)
        {
            _predicate = predicate;
            EvaluateAgainst = evaluateAgainst;
        }

        public T EvaluateAgainst
        {
            get => _evaluateAgainst;
            set
            {
                _evaluateAgainst = value;
                EvaluateCondition();
            }
        }

        /// <summary>
        /// Changes made inside the same object are not noticed on their own; call this to
        /// re-evaluate after mutating it in place.
        /// </summary>
        public void EvaluateCondition()
        {
            bool newValue = _predicate.Invoke(_evaluateAgainst);
            if(newValue != _currentValue)
            {
                _currentValue = newValue;
                ValueChanged.Raise(this, null, true);
            }
        }

        public bool Value
        {
            get { return _currentValue; }
            set { throw new NotSupportedException(); }
        }
    }
}
