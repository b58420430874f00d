using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Tormera.Common.WPF.Behaviors
{
    /// <summary>
    /// Attached properties for sorting a ListView's GridView by its column headers:
    /// <c>PropertyName</c> on a GridViewColumn names the property the column sorts by, and
    /// <c>Command</c> on the ListView runs with that name when the column's header is clicked.
    /// </summary>
    public static class GridViewSort
    {
        public static readonly DependencyProperty PropertyNameProperty =
            DependencyProperty.RegisterAttached("PropertyName", typeof(string), typeof(GridViewSort), new UIPropertyMetadata(null));

        public static string GetPropertyName(DependencyObject obj)
        {
            return (string)obj.GetValue(PropertyNameProperty);
        }

        public static void SetPropertyName(DependencyObject obj, string value)
        {
            obj.SetValue(PropertyNameProperty, value);
        }

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(GridViewSort), new UIPropertyMetadata(null, CommandChanged));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        private static void CommandChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj is ItemsControl listView)
            {
                listView.RemoveHandler(GridViewColumnHeader.ClickEvent, (RoutedEventHandler)ColumnHeader_Click);
                if (e.NewValue != null)
                {
                    listView.AddHandler(GridViewColumnHeader.ClickEvent, (RoutedEventHandler)ColumnHeader_Click);
                }
            }
        }

        private static void ColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            // Columns without a PropertyName are not sortable, so their clicks are ignored.
            if (e.OriginalSource is GridViewColumnHeader { Column: not null } header
                && GetPropertyName(header.Column) is { Length: > 0 } propertyName)
            {
                var command = GetCommand((DependencyObject)sender);
                if (command != null && command.CanExecute(propertyName))
                {
                    command.Execute(propertyName);
                }
            }
        }
    }
}
