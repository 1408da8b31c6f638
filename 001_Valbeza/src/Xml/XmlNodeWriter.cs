/*
 * An XmlWriter that builds DOM nodes under a given XmlNode instead of producing text. A cursor,
 * _currentNode, moves down into each new element or attribute on a start call and back to the
 * parent or owning element on the matching end call, so start and end calls must be balanced and
 * nested. Text, raw strings and base64 data are appended as text nodes at the cursor, whitespace
 * is dropped, and several other node kinds throw NotSupportedException. LookupPrefix answers from
 * the namespace declarations already written into the tree.
 */
using System.Xml;

namespace Valbeza.Xml;

public class XmlNodeWriter : XmlWriter
{
    private readonly XmlNode _xmlNode;

    private XmlNode _currentNode;

    /// <summary>
    /// New nodes are created from this document: the node itself when it is a document, otherwise
    /// its owner document.
    /// </summary>
    private readonly XmlDocument? _xmlDocument;

    private WriteState _writeState;

    public override WriteState WriteState => _writeState;

    public XmlNodeWriter(XmlNode node)
    {
        _xmlNode = node;
        if (node is XmlDocument)
        {
            _xmlDocument = node as XmlDocument;
        }
        else
        {
            _xmlDocument = node.OwnerDocument;
        }
        _writeState = WriteState.Start;
        _currentNode = node;
    }

    public override void WriteStartDocument()
    {
    }

    public override void WriteStartDocument(bool standalone)
    {
        throw new NotSupportedException();
    }

    public override void WriteEndDocument()
    {
    }

    public override void WriteDocType(string name, string pubid, string sysid, string subset)
    {
        throw new NotSupportedException();
    }

    public override void WriteStartElement(string prefix, string localName, string ns)
    {
        // An element written with no namespace takes the namespace of the starting node, not of
        // its current parent; for example, writing "a" with an empty ns under a root in namespace
        // X creates "a" in X.
        if (string.IsNullOrEmpty(ns))
        {
            ns = _xmlNode.NamespaceURI;
        }
        // AppendChild returns the new element, so the cursor moves into it and later writes land
        // inside it until WriteEndElement.
        _currentNode = _currentNode.AppendChild(_xmlDocument.CreateElement(prefix, localName, ns));
    }

    public override void WriteEndElement()
    {
        // Moves the cursor to the parent, undoing one WriteStartElement.
        _currentNode = _currentNode.ParentNode;
    }

    public override void WriteFullEndElement()
    {
        _currentNode = _currentNode.ParentNode;
    }

    public override void WriteStartAttribute(string prefix, string localName, string ns)
    {
        // A namespace declaration belongs to the xmlns namespace, so that LookupPrefix finds it.
        if (prefix == XmlWorksheetData.xmlns || (string.IsNullOrEmpty(prefix) && localName == XmlWorksheetData.xmlns))
        {
            ns = XmlWorksheetData.aliasPrefix;
        }
        // The cursor moves onto the attribute, so a following WriteString adds its value as a text
        // child of the attribute; WriteEndAttribute then returns the cursor to the owning element.
        _currentNode = _currentNode.Attributes.Append(_xmlDocument.CreateAttribute(prefix, localName, ns));
    }

    public override void WriteEndAttribute()
    {
        _currentNode = ((XmlAttribute)_currentNode).OwnerElement;
    }

    public override void WriteCData(string text)
    {
        throw new NotSupportedException();
    }

    public override void WriteComment(string text)
    {
        throw new NotSupportedException();
    }

    public override void WriteProcessingInstruction(string name, string text)
    {
        throw new NotSupportedException();
    }

    public override void WriteEntityRef(string name)
    {
        throw new NotSupportedException();
    }

    public override void WriteCharEntity(char ch)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Whitespace is dropped, so formatting whitespace from the calling serializer does not turn
    /// into text nodes.
    /// </summary>
    public override void WriteWhitespace(string ws)
    {
    }

    public override void WriteString(string text)
    {
        _currentNode.AppendChild(_xmlDocument.CreateTextNode(text));
    }

    public override void WriteSurrogateCharEntity(char lowChar, char highChar)
    {
        throw new NotSupportedException();
    }

    public override void WriteChars(char[] buffer, int index, int count)
    {
        throw new NotSupportedException();
    }

    public override void WriteRaw(char[] buffer, int index, int count)
    {
        throw new NotSupportedException();
    }

    public override void WriteRaw(string data)
    {
        // Raw data becomes an ordinary text node, so any markup in it is escaped when the tree is
        // saved rather than parsed into elements.
        _currentNode.AppendChild(_xmlDocument.CreateTextNode(data));
    }

    public override void WriteBase64(byte[] buffer, int index, int count)
    {
        _currentNode.AppendChild(_xmlDocument.CreateTextNode(Convert.ToBase64String(buffer, index, count, Base64FormattingOptions.None)));
    }

    public override void Close()
    {
        // After Close the cursor is null, so the writer has no node left to append to.
        _currentNode = null;
    }

    public override void Flush()
    {
    }

    /// <summary>
    /// The prefix that the declarations in scope of the current element give the namespace, or
    /// null when none does.
    /// </summary>
    public override string LookupPrefix(string ns)
    {
        // When the cursor is on an attribute, prefixes are resolved from the element that owns it.
        var element = _currentNode is XmlAttribute attribute ? attribute.OwnerElement : _currentNode as XmlElement;
        if (element == null)
        {
            return null;
        }
        var prefix = element.GetPrefixOfNamespace(ns);
        // GetPrefixOfNamespace returns an empty string both for the default namespace and when
        // nothing matches, so the second test tells the two apart. With xmlns="X" in scope,
        // LookupPrefix("X") returns "", while LookupPrefix("Y") with no declaration returns null.
        return prefix.Length > 0 || element.GetNamespaceOfPrefix(string.Empty) == ns ? prefix : null;
    }
}
