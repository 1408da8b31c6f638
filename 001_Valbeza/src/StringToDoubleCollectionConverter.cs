using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Valbeza;

public class StringToDoubleCollectionConverter : IValueConverter
{
    static public StringToDoubleCollectionConverter Instance = new StringToDoubleCollectionConverter();

    private const Char Separator = ',';

    public IEnumerable<double> Convert(string strValue)
    {
        // Parses with the invariant culture that ConvertBack writes with and gives NaN for
        // unparsable parts, e.g. "1,x,3" gives 1, NaN, 3; null input returns null.
        return strValue?.Split(Separator)
            .Select(str => double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out var dim) ? dim : double.NaN);
    }

    /// <summary>
    /// Non-string values become null through the cast.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Convert(value as string);
    }

    public string ConvertBack(IEnumerable<double> arrDoubles)
    {
        if (DebugTools.AssertNotNull(arrDoubles).Failed)
            return null;
        
        // Writes with the invariant culture, as reading does, so a round trip keeps the values.
        return string.Join(Separator.ToString(),
            arrDoubles.Select(dim => dim.ToString(CultureInfo.InvariantCulture)));
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return ConvertBack(value as IEnumerable<double>);
    }
}
