/*
 * Turns an int count of seconds into a short runtime label for a Xamarin.Forms binding.
 */
using Humanizer;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core.Ui.Prism.Converters
{
    public class HumanRuntimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            // Anything but a boxed int, null included, throws.
            if (!(value is int))
            {
                throw new InvalidOperationException("The target must be a boolean");
            }

            var totSec =  (int)value;
            // Zero gives null; negative counts fall through to the seconds text.
            if (totSec == 0)
                return null;
            if(totSec < 60)
                return $"{totSec} seconds";
            if(totSec < 3600)
                return $"{totSec/60}m";
            // Leftover seconds are dropped: 3725 gives 1 hour and 125/60 = 2 minutes, so "1h 2m".
            return $"{totSec/3600}h {totSec%3600/60}m";
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            return null;
        }
    }
}
