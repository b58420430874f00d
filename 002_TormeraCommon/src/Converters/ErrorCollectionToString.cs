/*
 * Joins the messages of a WPF ValidationError collection into one string, placing each error's
 * content on its own line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace Tormera.Common.Converters
{
    public class ErrorCollectionToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other input, including null, counts as an empty collection and yields an empty
            // string.
            var errors = value as ReadOnlyCollection<ValidationError> ?? new List<ValidationError>().AsReadOnly();
            // Each message is ErrorContent.ToString(), and the messages are separated by
            // Environment.NewLine, so two errors give two lines.
            return string.Join(Environment.NewLine, errors.Select(s => s.ErrorContent.ToString()));
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException(
                "ConvertBack is not supported by the ErrorCollectionToString converter.");
        }
    }
}
