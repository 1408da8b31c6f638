using System;
using System.Globalization;
using System.Windows.Data;

namespace Valbeza
{
    /// <summary>
    /// One-way only. The converter parameter must be a ProtectionLevel value; a plain string from
    /// XAML fails the check and yields false.
    /// </summary>
    [ValueConversion(typeof(ProtectionLevel), typeof(bool))]
    public class HasProtectionLevelConverter : IValueConverter
    {
        /// <summary>
        /// Returns whether provided ProtectionLevel has a certain Setting
        /// </summary>
        /// <param name="value">ProtectionLevel value to check 'Setting' in</param>
        /// <param name="parameter">Setting to check for in the ProtectionLevel enum</param>
        /// <returns>true if Setting is in the passed in ProtectionLevel, otherwise false</returns>
        public virtual object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (DebugTools.DevAssert(value is ProtectionLevel && parameter is ProtectionLevel).Failed)
                return false;
            // A parameter of None yields true for every value.
            return ((ProtectionLevel) value).HasFlag((ProtectionLevel) parameter);
        }

        public virtual object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
