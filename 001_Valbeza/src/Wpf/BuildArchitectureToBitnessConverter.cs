using System.Globalization;
using System.Windows.Data;
using Valbeza.PersistentDataObjects;

namespace Valbeza.Wpf
{
    /// <summary>
    /// Shows a build architecture as its bitness: x86 gives "32-bit" and x64 "64-bit"; any other
    /// value gives an empty string. One-way only.
    /// </summary>
    [ValueConversion(typeof(propertiesTypeSerializationVersionArchitecture), typeof(string))]
    public class BuildArchitectureToBitnessConverter : IValueConverter
    {
        public static readonly BuildArchitectureToBitnessConverter Instance = new BuildArchitectureToBitnessConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value as propertiesTypeSerializationVersionArchitecture?)
            {
                case propertiesTypeSerializationVersionArchitecture.x86:
                    return "32-bit";
                case propertiesTypeSerializationVersionArchitecture.x64:
                    return "64-bit";
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
