/*
 * Pairs a text style property value with a flag saying whether that value is inherited.
 */
using System;
using System.Windows;
using System.Windows.Documents;

namespace Valbeza
{    
    public struct TextStylePropertyInfoExt
    {
        public object Value;
        public bool IsInherited;

        public TextStylePropertyInfoExt(bool isInherited, object value)
        {
            Value = value;
            IsInherited = isInherited;
        }
    }
}
