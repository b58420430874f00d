using System;
using System.Windows;
using System.Windows.Data;

namespace Tormera.Common.WPF.Behaviors
{
    /// <summary>
    /// Raises <see cref="ValueChanged"/> whenever the property at a path of a dependency object
    /// changes, by binding that property to its own Value.
    /// </summary>
    public sealed class PropertyChangeNotifier : DependencyObject, IDisposable
    {
        private readonly WeakReference _propertySource;

        public PropertyChangeNotifier(DependencyObject propertySource, string path)
        {
            _propertySource = new WeakReference(propertySource);
            var binding = new Binding(path) { Mode = BindingMode.OneWay, Source = propertySource };
            BindingOperations.SetBinding(this, ValueProperty, binding);
        }

        /// <summary>Gets the watched object, or null once it was collected.</summary>
        public DependencyObject PropertySource => _propertySource.Target as DependencyObject;

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
            typeof(object), typeof(PropertyChangeNotifier), new FrameworkPropertyMetadata(null, OnValueChanged));

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var notifier = (PropertyChangeNotifier)d;
            notifier.ValueChanged?.Invoke(notifier, EventArgs.Empty);
        }

        /// <summary>Gets the current value of the watched property.</summary>
        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public event EventHandler ValueChanged;

        public void Dispose()
        {
            BindingOperations.ClearBinding(this, ValueProperty);
        }
    }
}
