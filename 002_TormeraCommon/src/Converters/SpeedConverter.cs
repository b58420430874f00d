/*
 * Speed converter built on ParameterizedConverterBase, whose unit parameter comes from a bindable
 * default. Until that default is set, it falls back to the WithoutUnits parameter of the
 * application-wide defaults.
 */
using System;
using log4net;
using System.Windows;
using System.Windows.Input;

namespace Tormera.Common.Converters
{
    public class SpeedConverter : ParameterizedConverterBase<SpeedConverterParameter>
    {
        /// <summary>
        /// The property is registered with a null default, so the fallback in
        /// GetDefaultConverterParameters applies until a value is assigned.
        /// </summary>
        public static readonly DependencyProperty DefaultConverterParameterProperty =
                DependencyProperty.Register("DefaultConverterParameter", typeof(SpeedConverterParameter), typeof(SpeedConverter), new PropertyMetadata(null));

        protected override SpeedConverterParameter GetDefaultConverterParameters()
        {
            // Because of this fallback, a later change to ApplicationDefaults affects every
            // converter whose own default was never set.
            return DefaultConverterParameter ?? (SpeedConverterParameter)SpeedConverterParameter.ApplicationDefaults.WithoutUnits;
        }

        public SpeedConverterParameter DefaultConverterParameter
        {
            get
            {
                return (SpeedConverterParameter)GetValue(DefaultConverterParameterProperty);
            }
            set
            {
                // Null is rejected before SetValue, so this setter cannot return the converter to
                // the application-wide fallback.
                if(value==null)
                {
                    throw new ArgumentNullException(nameof(value), "Value must be a non-null SpeedConverterParameter");
                }
                try
                {
                    // A failing SetValue is logged as a warning and the previous value is kept.
                    SetValue(DefaultConverterParameterProperty, value);
                }
                catch (Exception e)
                {
                    LogManager.GetLogger(typeof(SpeedConverter)).Warn("Exception encountered while modifying Speed converter parameter.", e);
                }

                // The command requery runs after every assignment, even a failed one, so
                // CanExecute is checked again.
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }
}
