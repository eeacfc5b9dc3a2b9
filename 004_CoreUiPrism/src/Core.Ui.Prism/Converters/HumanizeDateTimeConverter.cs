/*
 * One-way binding converter: a DateTime becomes Humanizer's relative phrase, such as "2 hours
 * ago"; any other value gives null, and converting back throws.
 */
using Humanizer;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core.Ui.Prism.Converters
{
    public class HumanizeDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime dateTime ? dateTime.Humanize() : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
