/*
 * Inverse of the shared content test: true for null, an empty string or an empty sequence, false
 * for anything else; converting back throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core.Ui.Prism.Converters
{
    public class IsNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !IsNotNullOrEmptyConverter.HasContent(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
