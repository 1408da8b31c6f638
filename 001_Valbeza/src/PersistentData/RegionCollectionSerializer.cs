/*
 * Turns a region collection into one XML element and back with XmlSerializer; subclasses supply
 * the root node name and the collection object. Serialize runs PreSerialize, wraps each region
 * whose item asks for protection, and writes the collection into the given document. Deserialize
 * replaces the collection with what it reads. A serializer is built once for each override flag
 * and then reused.
 */
namespace Valbeza.PersistentData
{
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.Serialization;
	using PersistentDataObjects;
	using Valbeza.Xml;

	/// <summary>
	///     Base class for serializers that will serialize/deserialize
	///     <see cref="IRegionCollectionType" /> types that
	///     <see cref="IRegionCollectionPreSerializer.Regions" />
	/// </summary>
	public abstract class RegionCollectionSerializer<TCollection> : RegionCollectionPreSerializer,
		IRegionCollectionSerializer
		where TCollection : class, IRegionCollectionType
	{
		private static readonly System.Type _typeOfCollection = typeof(TCollection);
		/// <summary>
		/// Static fields of a generic class are separate for each TCollection, so each collection
		/// type keeps its own pair of cached serializers.
		/// </summary>
		private static XmlSerializer _worksheetXmlSerializerWithOverrides;
		private static XmlSerializer _worksheetXmlSerializerDefault;

		protected RegionCollectionSerializer()
		{
		}

		/// <inheritdoc />
		public abstract string RootNodeName { get; }

		/// <summary>
		///     The <typeparamref name="TCollection" /> regard
		/// </summary>
		public abstract TCollection RegionCollection { get; protected set; }
		
		/// <inheritdoc />
		public override IEnumerable<IRegionType> Regions
		{
			get => RegionCollection.Regions;
			set => RegionCollection.Regions = value;
		}
		
		
		/// <summary>
		///     Serialized <see cref="RegionCollection" /> to xml document
		/// </summary>
		/// <param name="xmlContentDocument">Worksheet xml document</param>
		/// <returns>Serialized xml element</returns>
		public XmlElement Serialize(XmlDocument xmlContentDocument, bool useOverrides)
		{
			PreSerialize();
			// The mapped list is assigned back through the setter, so the collection holds the
			// protected wrappers before it is written.
			Regions = Regions.CollectAsList(AddProtectionIfNeeded);
			using (var xmlNodeWriter = new XmlNodeWriter(xmlContentDocument))
				GetXmlSerializer(useOverrides).Serialize(xmlNodeWriter, RegionCollection);

			// The method returns an element only when the document ends with exactly one child
			// node; any extra node makes the count 2 and gives null.
			return xmlContentDocument.ChildNodes.Count == 1
				? xmlContentDocument.ChildNodes[0] as XmlElement
				: null;
		}

		private IRegionType AddProtectionIfNeeded(IRegionType item)
		{
			if (item.Item is IProtectableDataType protectableDataObject &&
				protectableDataObject.Protect)
			{
				// The original item is kept inside the wrapper, and its root element name is
				// stored as itemtype.
				item.Item = new ProtectedItemType
				{
					DataToProtect = protectableDataObject,
					itemtype = protectableDataObject.XmlRootElementName
				};
				// Pre-serialization runs again because the region's item has just changed.
				item.PreSerialize();
			}

			return item;
		}


		/// <summary>
		///     Deserialized the xml element to <see cref="RegionCollection" />
		/// </summary>
		/// <param name="regionCollectionXml">Regions xml element</param>
		public void Deserialize(XmlElement regionCollectionXml, bool useOverrides)
		{
			using (var xmlNodeReader = new XmlNodeReader(regionCollectionXml))
				RegionCollection = GetXmlSerializer(useOverrides).Deserialize(xmlNodeReader) as TCollection;
		}

		private XmlSerializer GetXmlSerializer(bool useOverrides)
		{
			if (useOverrides)
				return _worksheetXmlSerializerWithOverrides ??
					   (_worksheetXmlSerializerWithOverrides =
						   worksheetRegionType.CreateSerializerWithOverrides(_typeOfCollection, RootNodeName));
			return _worksheetXmlSerializerDefault ??
				   (_worksheetXmlSerializerDefault = worksheetRegionType.CreateDefaultSerializer(_typeOfCollection, RootNodeName));
		}
	}
}
