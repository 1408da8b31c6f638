using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Valbeza.Wpf
{
  // Converts from 2 booleans to a visibility enum, returning Visible if either is true,
  // otherwise Hidden, or Collapsed if Collapse is set to true
  public class BooleansToVisibilityMultiConverter : IMultiValueConverter
  {
    public bool Collapse { get; set; }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // No values, or fewer than two, is treated as if neither flag were set.
      if (values == null || values.Length < 2)
      {
        return Collapse ? Visibility.Collapsed : Visibility.Hidden;
      }

      bool boolean0;
      // A non-bool entry, including null, counts as false. Entries past the second are ignored.
      bool boolean1 = values[0] is bool val && val;
      boolean0 = values[1] is bool val1 && val1;

      bool isVisible = boolean1 || boolean0;
      if (isVisible)
      {
        return Visibility.Visible;
      }

      // Collapsed removes the element from layout, while Hidden keeps its space.
      return Collapse ? Visibility.Collapsed : Visibility.Hidden;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
      CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
