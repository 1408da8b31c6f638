/*
 * Formats a bound double as invariant-culture text and parses text back, remembering the last
 * parsed text and its value. When the source value equals that value, Convert returns the
 * remembered text, so a typed "1.50" stays "1.50" and does not become "1.5".
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Valbeza.Wpf
{
  public class CachedDoubleStringConverter : IValueConverter
  {
    private string strCache;
    private double doubleCache;
    private const double ScientificNotationThreshold = 0.0001;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Unboxing throws for anything that is not a boxed double.
      var doubleValue = (double)value;

      if (doubleCache.Equals(doubleValue) && strCache != null)
      {
        return strCache;
      }

      if (doubleValue == 0)
      {
        return "0";
      }

      // Small magnitudes use fixed-point with up to fifteen decimals, so 0.00001 shows as
      // "0.00001" rather than "1E-05".
      if (-1 * ScientificNotationThreshold < doubleValue && doubleValue < ScientificNotationThreshold)
      {
        return doubleValue.ToString("0.###############", CultureInfo.InvariantCulture);
      }

      return doubleValue.ToString(CultureInfo.InvariantCulture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      try
      {
        // The caches change only when the text parses; otherwise the binding gets no value.
        doubleCache = double.Parse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture);
        strCache = (string)value;
      }
      catch
      {
        DebugTools.FailAssertion("String parsing failed: Unable to convert input to double.");
        return DependencyProperty.UnsetValue;
      }

      return doubleCache;
    }
  }
}
