/*
 * Base for conditions whose value is derived from a list of member conditions. Adding a member
 * subscribes to its ValueChanged and recomputes at once. Removing a member unsubscribes it and
 * recomputes. The subclass's UpdateCurrentValue decides the combined value and raises ValueChanged
 * only on a change. The members are enumerable, and the combined value is read-only from outside.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Tormera.Common.Conditions
{
    public abstract class CombinedConditionBase : ICombinedCondition
    {
        protected List<ICondition> Conditions { get; } = new List<ICondition>();

        protected CombinedConditionBase(IEnumerable<ICondition> conditions = null)
        {
            if (conditions != null)
            {
                Add(conditions);
            }
        }

        /// <summary>
        /// Returns the cached combined value; it is not recomputed on read, so it reflects the last
        /// UpdateCurrentValue call.
        /// </summary>
        public bool Value
        {
            get
            {
                return CombinedValue;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Starts false and is changed only by UpdateCurrentValue or RemoveAll. A combination built
        /// with no members reports false until something is added or removed.
        /// </summary>
        protected bool CombinedValue
        {
            get; set;
        }

        /// <summary>
        /// Adding the same condition twice subscribes it twice, so each of its changes triggers two
        /// recomputations.
        /// </summary>
        public void Add(ICondition condition)
        {
            Conditions.Add(condition);
            condition.ValueChanged += MemberConditionChanged;
            UpdateCurrentValue();
        }

        public void Add(IEnumerable<ICondition> conditions)
        {
            foreach (ICondition condition in conditions)
            {
                Add(condition);
            }
        }

        private void MemberConditionChanged(object sender, EventArgs e)
        {
            UpdateCurrentValue();
        }

        /// <summary>
        /// Recomputes even when the condition was not a member. Only one occurrence and one
        /// subscription are removed per call.
        /// </summary>
        public bool Remove(ICondition condition)
        {
            var removed = Conditions.Remove(condition);
            if (removed)
            {
                condition.ValueChanged -= MemberConditionChanged;
            }
            UpdateCurrentValue();
            return removed;
        }

        public int RemoveAll()
        {
            foreach (var condition in Conditions)
            {
                condition.ValueChanged -= MemberConditionChanged;
            }
            // RemoveAll forces the value to false without calling UpdateCurrentValue, whatever the
            // subclass would compute for an empty list.
            if (CombinedValue)
            {
                CombinedValue = false;
                RaiseValueChanged();
            }
            // Returns the number of members removed.
            return Conditions.RemoveAll(p => true);
        }

        public event EventHandler ValueChanged;

        protected void RaiseValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected abstract void UpdateCurrentValue();

        public IEnumerator<ICondition> GetEnumerator()
        {
            return Conditions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Conditions.GetEnumerator();
        } 
    }
}
