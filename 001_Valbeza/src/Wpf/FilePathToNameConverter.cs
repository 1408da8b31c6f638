using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace Valbeza.Wpf
{
    /// <summary>
    /// The file name displayed to the user.
    /// </summary>
    public class FilePathToNameConverter : IValueConverter
    {
        #region IValueConverter methods
        /// <summary>
        /// Converts a string filePath to the short name to be displayed to the user.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string is treated as an empty path, and a non-string parameter
            // gives a null fallback.
            return Convert(value as string, parameter as string);
        }

        /// <summary>
        /// Convert the file path to a display-able file name.
        /// </summary>
        public static string Convert(string filePath, string fallbackName = null)
        {
            // The directory and only the last extension are removed, for example
            // "C:\\Docs\\report.final.pdf" gives "report.final"; a null or empty path returns the
            // fallback.
            return string.IsNullOrEmpty(filePath) ?
                       fallbackName : Path.GetFileNameWithoutExtension(filePath);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way because the directory and extension cannot be rebuilt from
            // the name.
            throw new NotSupportedException();
        }
        #endregion
    }
}
