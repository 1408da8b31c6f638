using System.Windows;
using System.Windows.Markup;

namespace Valbeza.Wpf
{
    /// <summary>
    /// XAML element content sets Value, and both strings are marked as readable, modifiable text
    /// for localization.
    /// </summary>
    [ContentProperty("Value")]
    public class ResourceString
    {
        [Localizability(LocalizationCategory.Text, Readability = Readability.Readable, Modifiability = Modifiability.Modifiable)]
        public string? Value { get; set; }

        [Localizability(LocalizationCategory.Text, Readability = Readability.Readable, Modifiability = Modifiability.Modifiable)]
        public string? StringFormat { get; set; }

        /// <summary>
        /// Exposes the ToString result as a property, so it can serve as a binding path.
        /// </summary>
        public string? String
        {
            get
            {
                return ToString();
            }
        }

        public override string? ToString()
        {
            // A non-empty StringFormat receives Value as argument {0}: the format "Files: {0}"
            // with Value 3 gives "Files: 3". Otherwise Value is returned unchanged.
            if (StringFormat.IsNotEmpty())
            {
                return string.Format(StringFormat!, Value);
            }

            return Value;
        }

    }
}
