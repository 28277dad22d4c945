/*
 * Turns a bound TimeSpan into minutes:seconds text and offers no reverse conversion. Only the
 * Minutes and Seconds components are used, so 3 min 7 s shows as 3:07. Null becomes empty text,
 * and any other type falls back to ToString.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Seltavan.Forms.UI.Converters
{
    public class TimeSpanToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is TimeSpan time)
            {
                return $"{time.Minutes}:{time.Seconds:00}";
            }
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
