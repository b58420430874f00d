/*
 * Maps a WPF ValidationError collection to a Visibility: ErrorPresentVisibility when the
 * collection holds at least one error, otherwise NoErrorVisibility. Both values can be set, for
 * example from XAML.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Tormera.Common.Converters
{
    public class ErrorCollectionToVisibility : IValueConverter
    {
        public ErrorCollectionToVisibility()
        {
            ErrorPresentVisibility = Visibility.Visible;
            // Hidden keeps the element's layout space when there are no errors, so the surrounding
            // layout does not shift when an error appears.
            NoErrorVisibility = Visibility.Hidden;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or any other type of input counts as having no errors.
            var errors = value as ReadOnlyCollection<ValidationError>;
            return errors != null && errors.Count > 0 ? ErrorPresentVisibility : NoErrorVisibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException(
                "ConvertBack is not supported by the ErrorCollectionToVisibility converter.");
        }

        public Visibility ErrorPresentVisibility { get; set; }
        public Visibility NoErrorVisibility { get; set; }
    }
}
