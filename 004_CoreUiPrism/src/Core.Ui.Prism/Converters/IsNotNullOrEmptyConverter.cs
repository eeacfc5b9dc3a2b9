/*
 * Binding converter that tells whether a value has content; its static test is shared with the
 * inverse converter, and converting back throws.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Core.Ui.Prism.Converters
{
    public class IsNotNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return HasContent(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        internal static bool HasContent(object value)
        {
            switch (value)
            {
                case null:
                    return false;
                case string text:
                    return text.Length > 0;
                case ICollection collection:
                    return collection.Count > 0;
                // A string is caught above even though it is also IEnumerable. An uncounted
                // sequence is probed with a single MoveNext. Any other non-null value, even 0 or
                // false, counts as content.
                case IEnumerable items:
                    return items.GetEnumerator().MoveNext();
                default:
                    return true;
            }
        }
    }
}
