using System;
using System.Globalization;
using System.Windows.Data;

namespace Valbeza.Wpf
{
  /// <summary>
  /// Converts a boolean value to a grid placement value (0 or 2), or -1
  /// when the value or the parameter is not recognised.
  /// </summary>
  public class InvertToGridPlacementConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      bool isHorizontal = false;

      if (value is bool val)
      {
        isHorizontal = val;
      }
      else
      {
        // Any value that is not a bool gives -1, whatever the parameter.
        return -1;
      }

      if (parameter is string convParam)
      {
        // Min and Max give opposite positions. Each Horizontal parameter matches the opposite
        // Vertical one, so MinHorizontal and MaxVertical both give 2 when the value is true.
        switch (convParam)
        {
          case "MinHorizontal":
            return isHorizontal ? 2 : 0;
          case "MaxHorizontal":
            return isHorizontal ? 0 : 2;
          case "MinVertical":
            return isHorizontal ? 0 : 2;
          case "MaxVertical":
            return isHorizontal ? 2 : 0;
        }
      }

      // A parameter that is not a string or is not listed also gives -1.
      return -1;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
