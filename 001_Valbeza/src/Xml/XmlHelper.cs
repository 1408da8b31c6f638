using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using MindTouch.IO;

namespace Valbeza.Xml;

public static class XmlHelper
{
	public static XmlAttribute AddAttribute(XmlElement node, string name, string value)
	{
		XmlAttribute newAttribute = (XmlAttribute)node.OwnerDocument.CreateAttribute(name);
		newAttribute.Value = value;
		node.Attributes.Append(newAttribute);
		return newAttribute;
	}

	public static XmlElement AddChild(XmlElement node, string name, string innerText, bool nonPrintableExpected)
	{
		XmlElement newChild = (XmlElement)node.OwnerDocument.CreateElement(name);
		// Null or empty text is passed through unchanged by ReplaceNonPrintableCharacters.
		newChild.InnerText = ReplaceNonPrintableCharacters(innerText);
		if (!nonPrintableExpected)
		{
			// The escape makes the text longer, so equal lengths prove no control character was
			// present when none was expected.
			DebugTools.DevAssert((innerText?.Length ?? 0) == newChild.InnerText.Length);
		}
		node.AppendChild(newChild);
		return newChild;
	}

	public static string ReplaceNonPrintableCharacters(string text)
	{
		if (text.IsNullOrEmpty())
		{
			return text;
		}
		// Escapes C0 control characters other than tab, line feed and carriage return as a literal
		// "&#xNNNN;" text, e.g. char 0x01 becomes "&#x0001;". Assigned to InnerText, the ampersand
		// is escaped again on write, so readers see the reference text, not the character.
		return Regex.Replace(text, "[\\x00-\\x08]|[\\x0B-\\x0C]|[\\x0E-\\x1F]", (Match m) => $"&#x{(int)m.Groups[0].Value[0]:x4};");
	}

	/// <summary>
	/// Depth-first search by qualified Name (prefix included). A matching node's own subtree is not
	/// searched, so nested matches inside it are never visited.
	/// </summary>
	public static void SearchForNodesInXml(XmlNode root, string nodeName, Delegate1<XmlNode> action)
	{
		foreach (XmlNode node in root.ChildNodes)
		{
			if (node.Name.Equals(nodeName))
			{
				action(node);
			}
			else if (node.HasChildNodes)
			{
				SearchForNodesInXml(node, nodeName, action);
			}
		}
	}

	/// <summary>
	/// Attribute names are matched without a namespace; attributes missing from an element are
	/// skipped.
	/// </summary>
	public static void UpdateToLowerCase(IEnumerable<XElement> elements, IEnumerable<string> names)
	{
		foreach (XElement element in elements)
		{
			foreach (string value in names)
			{
				XAttribute attribute = element.Attribute(XName.Get(value));
				if (attribute != null)
				{
					attribute.Value = attribute.Value.ToLowerInvariant();
				}
			}
		}
	}

	/// <summary>
	/// Converts a <see cref="T:System.Xml.XmlNode" /> to an <see cref="T:System.Xml.Linq.XElement" />.
	/// </summary>
	/// <param name="source">The source <see cref="T:System.Xml.XmlNode" /> to convert to an <see cref="T:System.Xml.Linq.XElement" />.</param>
	/// <returns>The converted <see cref="T:System.Xml.Linq.XElement" />.</returns>
	public static XElement XmlNodeToXElement(XmlNode source)
	{
		// Writing the node into an empty XDocument makes it the root, so the source must be a
		// single element; the result is a copy detached from the XmlNode.
		XDocument xDocument = new XDocument();
		using (XmlWriter xmlWriter = xDocument.CreateWriter())
		{
			source.WriteTo(xmlWriter);
		}
		return xDocument.Root;
	}

	/// <summary>
	/// Converts an <see cref="T:System.Xml.Linq.XElement" /> to an <see cref="T:System.Xml.XmlNode" />.
	/// </summary>
	/// <param name="source">The source <see cref="T:System.Xml.Linq.XElement" /> to convert to an <see cref="T:System.Xml.XmlNode" />.</param>
	/// <returns>The converted <see cref="T:System.Xml.XmlNode" />.</returns>
	public static XmlNode XElementToXmlNode(XElement source)
	{
		using XmlReader xmlReader = source.CreateReader();
		// Sharing the reader's NameTable avoids re-atomizing names read from the XElement. The
		// whole XmlDocument is returned, not its DocumentElement.
		XmlDocument xmlDocument = new XmlDocument(xmlReader.NameTable);
		xmlDocument.Load(xmlReader);
		return xmlDocument;
	}

	/// <summary>
	/// Only elements with no namespace are moved, and recursion stops at an element that already
	/// has one, so its subtree keeps its namespaces. Attributes are not touched.
	/// </summary>
	public static void UpdateNameSpace(IEnumerable<XElement> elements, string newNameSpaceName)
	{
		if (elements == null)
		{
			return;
		}
		foreach (XElement element in elements)
		{
			if (string.IsNullOrEmpty(element.Name.Namespace.NamespaceName))
			{
				element.Name = XName.Get(element.Name.LocalName, newNameSpaceName);
				if (element.HasElements)
				{
					UpdateNameSpace(element.Elements(), newNameSpaceName);
				}
			}
		}
	}

	public static StreamWriter CreateStreamWriterForXamlCopy(Stream stream, bool leaveOpen)
	{
		// UTF-8 with a 1024-char buffer; leaveOpen lets the caller rewind and read the stream
		// after the writer is disposed.
		return new StreamWriter(stream, System.Text.Encoding.UTF8, 1024, leaveOpen);
	}

	public static object CreateXamlCopy(object source)
	{
		using ChunkedMemoryStream stream = new ChunkedMemoryStream();
		using (StreamWriter output = CreateStreamWriterForXamlCopy(stream, leaveOpen: true))
		{
			XamlWriter.Save(source, output);
			// Flushing before the writer is disposed and before rewinding ensures every byte is in
			// the stream when XamlReader reads it.
			output.Flush();
		}
		// XamlReader must start at the beginning of what XamlWriter just wrote.
		stream.Position = 0L;
		return XamlReader.Load(stream);
	}

	/// <summary>
	/// Returns <paramref name="element" /> as <see cref="T:System.Xml.XmlElement" /> if its
	/// <see cref="P:System.Xml.XmlNode.LocalName" /> equals to <paramref name="expectedLocalName" />;
	/// otherwise, returns <c>null</c>.
	/// </summary>
	public static XmlElement? GetXmlElementIfLocalNameIsSuitable(XmlNode? element, string expectedLocalName)
	{
		if (element == null || !(element.LocalName == expectedLocalName))
		{
			return null;
		}
		return element as XmlElement;
	}

	/// <summary>
	/// Returns the values of all nodes in the xml document that match the <see cref="T:System.Xml.XPath.XPathExpression" />.
	/// </summary>
	/// <param name="xmlPath">file path of the xml document</param>
	/// <param name="xPathExpr">string denoting expression of a node on xml document</param>
	public static List<string> GetNodeValueFromXml(string xmlPath, string xPathExpr)
	{
		List<string> vals = new List<string>();
		using FileStream fs = new FileStream(xmlPath, FileMode.Open, FileAccess.Read);
		// A file that cannot be read yields an empty list instead of an error.
		if (fs.CanRead)
		{
			XPathDocument xDoc = new XPathDocument(fs);
			XPathExpression expr = XPathExpression.Compile(xPathExpr);
			XPathNodeIterator nodes = xDoc.CreateNavigator().Select(expr);
			// Count is evaluated on the iterator; MoveNext still advances it, and each match's
			// string value is collected in document order.
			for (int i = 0; i < nodes.Count; i++)
			{
				if (nodes.MoveNext())
				{
					vals.Add(nodes.Current!.Value);
				}
			}
		}
		return vals;
	}
}
