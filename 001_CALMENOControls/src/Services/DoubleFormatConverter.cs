/*
 * Turns a bound value into a whole-number percent string for one-way WPF bindings; any value that
 * does not parse as a double yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CALMENO.Controls.Services
{
    public class DoubleFormatConverter : IValueConverter
    {
        public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parsing uses the current culture rather than the culture argument, and F0 rounds, so
            // 42.6 becomes "43 %".
            if (double.TryParse(value?.ToString(), out double val))
            {
                return $"{val:F0} %";
            }

            return null;
        }

        public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
