/*
 * TypeConverter for XML values: an XmlNode becomes its outer XML, and an XmlNode array becomes the
 * outer XML of each node wrapped in an array element. Strings are parsed back the same way. A
 * string starting with the array start tag is read as an array of the wrapper's child nodes,
 * anything else as a single element. The remaining overrides only forward to the base converter.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Valbeza.Serialization
{
    internal class XmlConverter : ExpandableObjectConverter
    {
        private const string ArrayXmlNodeWrapperStart = "<array>";
        private const string ArrayXmlNodeWrapperEnd = "</array>";

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return typeof(String) == sourceType ? true : base.CanConvertFrom(context, sourceType);
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return typeof(String) == destinationType ? true : base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// Parses the string into a new XmlDocument and returns its root element, so each result
        /// belongs to its own document; malformed XML throws XmlException.
        /// </summary>
        private XmlNode ConvertStringToXmlNode(string nodeString)
        {
            XmlDocument node = new XmlDocument();
            node.LoadXml(nodeString);
            return node.DocumentElement;
        }
        /// <summary>
        /// Example: "&lt;array&gt;&lt;a/&gt;&lt;b/&gt;&lt;/array&gt;" returns an XmlNode array of a
        /// and b, while "&lt;a/&gt;" returns the single element a. Non-string values go to the base
        /// converter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is string)
            {
                string xmlString = value as string;
                // Only a leading "<array>" counts; whitespace or an attribute inside that first
                // tag makes the string parse as one node.
                if (xmlString.StartsWith(ArrayXmlNodeWrapperStart))
                    return ConvertStringToXmlNode(xmlString).ChildNodes.Cast<XmlNode>().ToArray();
                return ConvertStringToXmlNode(xmlString);
            }
            return base.ConvertFrom(context, culture, value);
        }
        /// <summary>
        /// Example: nodes &lt;a/&gt; and &lt;b/&gt; give
        /// "&lt;array&gt;&lt;a/&gt;&lt;b/&gt;&lt;/array&gt;", and an empty array gives
        /// "&lt;array&gt;&lt;/array&gt;", which reads back as an empty array. Other destination
        /// types, or a string target with another value type, go to the base converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            if (typeof(String) == destinationType)
            {
                if (value is XmlNode)
                    return (value as XmlNode).OuterXml;
                else if (value is XmlNode[])
                {
                    StringBuilder builder = new StringBuilder(ArrayXmlNodeWrapperStart);
                    (value as XmlNode[]).Each(node => builder.Append(node.OuterXml));
                    builder.Append(ArrayXmlNodeWrapperEnd);
                    return builder.ToString();
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        /// <summary>
        /// From here on the overrides add no behaviour of their own.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            return base.CreateInstance(context, propertyValues);
        }
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return base.GetCreateInstanceSupported(context);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
                                      Attribute[] attributes)
        {
            return base.GetProperties(context, value, attributes);
        }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return base.GetPropertiesSupported(context);
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return base.GetStandardValues(context);
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return base.GetStandardValuesExclusive(context);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return base.GetStandardValuesSupported(context);
        }
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return base.IsValid(context, value);
        }
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
