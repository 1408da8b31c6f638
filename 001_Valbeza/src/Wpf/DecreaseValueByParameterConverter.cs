/*
 * Subtracts a number given as the converter parameter from a bound double in Convert, and adds it
 * back in ConvertBack, so a two-way binding returns to the original value.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Valbeza.Wpf
{
    public class DecreaseValueByParameterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is parsed with the invariant culture, so "2.5" reads the same under
            // any UI culture; for example, value 10 with "2.5" gives 7.5. A null or unparsable
            // parameter returns the value unchanged, and a value that is not a boxed double makes
            // the cast throw.
            if (parameter != null && double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double decreaseValue))
            {
                return (double)value - decreaseValue;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter != null && double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double decreaseValue))
            {
                return (double)value + decreaseValue;
            }
            return value;
        }
    }

}
