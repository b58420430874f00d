/*
 * A WPF converter for times whose default parameter is a dependency property set to Millisecond
 * for each new instance. The current value is handed to ParameterizedConverterBase through
 * GetDefaultConverterParameters.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Tormera.Common.Converters
{
    public class TimeConverter : ParameterizedConverterBase<TimeConverterParameter>
    {
        /// <summary>
        /// The registered default is null, and the constructor replaces it on each instance.
        /// </summary>
        public static readonly DependencyProperty DefaultConverterParameterProperty =
            DependencyProperty.Register("DefaultConverterParameter", typeof(TimeConverterParameter), typeof(TimeConverter), new PropertyMetadata(null));

        public TimeConverter()
        {
            DefaultConverterParameter = TimeConverterParameter.Millisecond;
        }

        protected override TimeConverterParameter GetDefaultConverterParameters()
        {
            return DefaultConverterParameter;
        }

        public TimeConverterParameter DefaultConverterParameter
        {
            get { return (TimeConverterParameter)GetValue(DefaultConverterParameterProperty); }
            set
            {
                // A failing SetValue, such as a call from a thread other than the owner's, is
                // logged as a warning and swallowed, so the old value stays.
                try
                {
                    SetValue(DefaultConverterParameterProperty, value);
                }
                catch (Exception e)
                {
                    this.Log().Warn("Exception encountered while modifying converter parameter.", e);
                }
                // This runs even when the set failed and asks WPF to re-evaluate command
                // CanExecute states.
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }
}
