/*
 * Binding converter that turns a ProtectionLevel into a bool, true for any level other than None
 * through the IsProtected extension. It is used through the shared Instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Valbeza
{
    [ValueConversion(typeof(ProtectionLevel), typeof(bool))]
    public class IsProtectedConverter : IValueConverter 
    {
        public static readonly IsProtectedConverter Instance = new IsProtectedConverter();

        private IsProtectedConverter()
        {
        }

        public virtual object Convert(object value, Type targetType, Object parameter,CultureInfo culture)
        {
            // A value that is not a ProtectionLevel is reported through DevAssert and converts to
            // false instead of throwing.
            if (DebugTools.DevAssert(value is ProtectionLevel).Failed)
                return false;
            return ((ProtectionLevel) value).IsProtected();
        }

        public virtual object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
