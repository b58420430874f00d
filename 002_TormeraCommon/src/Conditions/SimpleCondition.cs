/*
 * A condition whose boolean value is set directly; ValueChanged is raised only when an assignment
 * changes the value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Tormera.Common.Conditions
{
    [DefaultProperty("Value")]
    public class SimpleCondition : ICondition
    {
        private bool _value;

        public SimpleCondition(bool value)
        {
            _value = value;
        }

        public event EventHandler ValueChanged;

        public bool Value
        {
            get => _value;
            set
            {
                // Assigning the current value again raises nothing.
                if (_value != value)
                {
                    _value = value;
                    ValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public override string ToString()
        {
            return $"SimpleCondition:{_value}";
        }
    }
}
