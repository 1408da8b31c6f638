/*
 * Concrete text style with no behaviour of its own: each constructor forwards to the matching
 * TextStyleBase constructor, and the format-based one then applies the given key.
 */
using System.Windows;
using JetBrains.Annotations;
using Valbeza.Core;
namespace Valbeza
{
    public class TextStyle : TextStyleBase
    {
        public TextStyle([NotNull] TextStyleData data, bool basedOnValues = true)
          : base(data, basedOnValues)
        {
        }

        public TextStyle(Style style)
          : base(style)
        {
        }

        public TextStyle(string key, Valbeza.Core.TextFormat textFormat, bool reset = false)
          : base(textFormat, reset)
        {
            // A null key keeps the key the base constructor took from the format or generated.
            this.StyleKey = key ?? this.StyleKey;
        }

        public TextStyle(string name)
          : base(name)
        {
        }

        public TextStyle(string name, string key)
          : base(name, key)
        {
        }
    }
}
