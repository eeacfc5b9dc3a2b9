/*
 * Turns a bound string into whatever ImageResourceExtension provides for that Source, so bindings
 * resolve image names the same way the markup extension does.
 */
using System;
using System.Globalization;
using Core.Ui.Prism.MarkupExtensions;
using Xamarin.Forms;

namespace Core.Ui.Prism.Converters
{
    public class LocalImagePathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value becomes a null Source, and ProvideValue gets no service provider.
            return new ImageResourceExtension { Source = value as string }.ProvideValue(null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
