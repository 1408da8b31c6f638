/*
 * Defines two contracts. One is for data that can be protected and gives the serializer to use.
 * The other is for collapsible, bordered areas that carry ProtectionData.
 */
using System.Xml;

using Valbeza.Xml;

namespace Valbeza.PersistentData
{
	public interface IProtectableDataType
	{
		bool Protect { get; }
		string XmlRootElementName { get; }
		System.Xml.Serialization.XmlSerializer GetXmlSerializer(bool useOverrides);
	}

	public interface IAreaType
	{
		bool IsCollapsed { get; set; }
		bool IsBorderVisible { get; set; }
		ProtectionData ProtectionDataWrapper { get; set; }
	}
}
