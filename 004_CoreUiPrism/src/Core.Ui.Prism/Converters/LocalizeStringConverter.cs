/*
 * Binding converter that looks up a string key in the localized resource injected at construction;
 * converting back throws.
 */
using System;
using System.Globalization;
using Core.Domain;
using Xamarin.Forms;

namespace Core.Ui.Prism.Converters
{
    public class LocalizeStringConverter : IValueConverter
    {
        private readonly ILocalizedResource _res;

        public LocalizeStringConverter(ILocalizedResource res)
        {
            _res = res;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string values, null included, give null without touching the resource.
            return value is string key ? _res.GetString(key) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
