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
            switch (value)
            {
                case DateTime dateTime:
                    return dateTime.Humanize();
                case DateTimeOffset dateTimeOffset:
                    return dateTimeOffset.Humanize();
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
