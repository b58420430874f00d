/*
 * Delays filling a ComboBox's ItemsSource until its drop-down opens. The attached Source property
 * only records the collection, and a DropDownOpened handler copies the current Source into
 * ItemsSource on every opening.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Tormera.Common.WPF.Behaviors
{
    public class BindItemsSourceOnOpen
    {

        public static readonly DependencyProperty SourceProperty = DependencyProperty.RegisterAttached("Source", typeof(IEnumerable), typeof(BindItemsSourceOnOpen), new UIPropertyMetadata(null, OnSourceChanged));

        public static IEnumerable GetSource(DependencyObject obj)
        {
            return (IEnumerable)obj.GetValue(SourceProperty);
        }

        public static void SetSource(DependencyObject obj, IEnumerable value)
        {
            obj.SetValue(SourceProperty, value);
        }

        static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SetSource(d);
        }

        private static void SetSource(DependencyObject d)
        {
            var cbo = d as ComboBox;

            // Every change of Source subscribes one more handler and none is removed. Each of them
            // reads GetSource when the list opens, so they all assign the same current value.
            if (cbo != null)
                cbo.DropDownOpened += (s, a) =>
                {
                    cbo.ItemsSource = GetSource(cbo);
                };
        }
    }
}
