namespace Valbeza.PersistentData
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml;
	using System.Xml.Serialization;
	using PersistentDataObjects;
	using Valbeza.Xml;

	/// <summary>
	///     Serializer for <see cref="worksheet" />
	/// </summary>
	public class worksheetRegionCollectionSerializer : RegionCollectionSerializer<worksheet>
	{
		private worksheet _worksheet;

		public override string RootNodeName => "worksheet";

		/// <inheritdoc />
		public override worksheet RegionCollection
		{
			// The worksheet is created on first access, so RegionCollection is never null for
			// callers. Deserialize may still set it to null when the root does not cast to
			// worksheet.
			get => _worksheet ?? (_worksheet = new worksheet());
			protected set => _worksheet = value;
		}

		/// <summary>
		///     Indicates that worksheet was converted from mc14 or implicitly from mc12
		///     <see langword="true" /> - was converted, <see langword="false" /> in other case
		/// </summary>
		public bool ConvertedFromMC14 => RegionCollection.WorksheetConvertedFromMC14;

		/// <summary>
		///     Message identifier. It is worksheet round trip mechanism information.
		/// </summary>
		public worksheetMessageIdType MsgId => RegionCollection.MsgId;
	}

	/// <summary>
	///     Header region collection
	/// </summary>
	public class header : headerFooterRegions, IRegionCollectionType
	{
		/// <summary>
		///     Name of the root node in the region collection
		/// </summary>
		public const string RootNodeName = "header";

		/// <inheritdoc />
		[System.Xml.Serialization.XmlIgnore]
		public IEnumerable<IRegionType> Regions
		{
			get { return regions; }
			// Every region must be a headerFooterRegionType. Any other region makes Cast throw
			// InvalidCastException while ToArray runs, and a null value throws before the cast.
			set { regions = value.Cast<headerFooterRegionType>().ToArray(); }
		}

		/// <summary>
		///     Indicates that header was converted from mc14 or implicitly from mc12
		///     <see langword="true" /> - was converted, <see langword="false" /> in other case
		/// </summary>
		public bool HeaderConvertedFromMC14 =>
			convertedfromSpecified && convertedfrom == applicationVersionType.Mathcad14;
	}

	/// <summary>
	///     Serializer for <see cref="header" />
	/// </summary>
	public class headerRegionCollectionSerializer : RegionCollectionSerializer<header>
	{
		private header _header;

		public override string RootNodeName => "header";

		/// <inheritdoc />
		public override header RegionCollection
		{
			// The header is created on first access; a failed cast in Deserialize can set it back
			// to null.
			get { return _header ?? (_header = new header()); }
			protected set => _header = value;
		}

		/// <summary>
		///     Indicates that header was converted from mc14 or implicitly from mc12
		///     <see langword="true" /> - was converted, <see langword="false" /> in other case
		/// </summary>
		public bool ConvertedFromMC14 => RegionCollection.HeaderConvertedFromMC14;
	}

	/// <summary>
	///     Footer region collection
	/// </summary>
	public class footer : headerFooterRegions, IRegionCollectionType
	{
		/// <summary>
		///     Name of the root node in the region collection
		/// </summary>
		public const string RootNodeName = "footer";

		/// <inheritdoc />
		[System.Xml.Serialization.XmlIgnore]
		public IEnumerable<IRegionType> Regions
		{
			get { return regions; }
			// Every region must be a headerFooterRegionType. Any other region makes Cast throw
			// InvalidCastException while ToArray runs, and a null value throws before the cast.
			set { regions = value.Cast<headerFooterRegionType>().ToArray(); }
		}

		/// <summary>
		///     Indicates that footer was converted from mc14 or implicitly from mc12
		///     <see langword="true" /> - was converted, <see langword="false" /> in other case
		/// </summary>
		public bool FooterConvertedFromMC14 =>
			convertedfromSpecified && convertedfrom == applicationVersionType.Mathcad14;
	}

	/// <summary>
	///     Serializer for <see cref="footer" />
	/// </summary>
	public class footerRegionCollectionSerializer : RegionCollectionSerializer<footer>
	{
		private footer _footer;

		public override string RootNodeName => "footer";

		/// <inheritdoc />
		public override footer RegionCollection
		{
			get { return _footer ?? (_footer = new footer()); }
			protected set => _footer = value;
		}

		/// <summary>
		///     Indicates that footer was converted from mc14 or implicitly from mc12
		///     <see langword="true" /> - was converted, <see langword="false" /> in other case
		/// </summary>
		public bool ConvertedFromMC14 => RegionCollection.FooterConvertedFromMC14;
	}

	/// <summary>
	///     Serializer for <see cref="cachedWorksheetType" />
	/// </summary>
	public class cachedWorksheetRegionCollectionSerializer : RegionCollectionSerializer<cachedWorksheetType>
	{
		private cachedWorksheetType _cachedWorksheet;

		public override string RootNodeName =>
			"cachedWorksheet";

		/// <inheritdoc />
		public override cachedWorksheetType RegionCollection
		{
			get => _cachedWorksheet ?? (_cachedWorksheet = new cachedWorksheetType());
			protected set => _cachedWorksheet = value;
		}
	}

	/// <summary>
	///     Wrapper for headers container
	/// </summary>
	public class headersContainerWrapper : IRegionCollectionType
	{
		/// <summary>
		///     Name of the root node in the region collection
		/// </summary>
		public const string RootNodeName = "headers";

		private readonly cachedWorksheetRegionType.headersContainer _container;

		public headersContainerWrapper()
		{
			// Both parts start as empty objects rather than null, so the XML always gets a header
			// and a first-page-header element.
			_container = new cachedWorksheetRegionType.headersContainer
			{
				header = new headerFooterRegions(),
				firstPageHeader = new headerFooterRegions()
			};
		}

		public cachedWorksheetRegionType.headersContainer Container => _container;

		/// <summary>
		///     Primary header of the worksheet
		/// </summary>
		public header Header
		{
			get
			{
				// A new header is built on every read, but it shares the container's regions
				// array. Setting regions on the returned object does not reach the container; only
				// the setter does. Changes to array elements do reach it.
				var headerWrapper = new header();
				if (_container.header?.regions != null)
				{
					headerWrapper.regions = _container.header.regions;
				}

				return headerWrapper;
			}
			set
			{
				if (_container.header == null)
				{
					_container.header = new headerFooterRegions();
				}

				// A null value clears the regions but keeps the headerFooterRegions object. Only
				// regions are copied; the conversion fields of the value are not carried over.
				_container.header.regions = value?.regions;
			}
		}

		/// <summary>
		///     First page header of the worksheet
		/// </summary>
		public header FirstPageHeader
		{
			get
			{
				// A new header is built on every read, but it shares the container's regions
				// array. To change the container, go through the setter.
				var headerWrapper = new header();
				if (_container.firstPageHeader?.regions != null)
				{
					headerWrapper.regions = _container.firstPageHeader.regions;
				}

				return headerWrapper;
			}
			set
			{
				if (_container.firstPageHeader == null)
				{
					_container.firstPageHeader = new headerFooterRegions();
				}

				_container.firstPageHeader.regions = value?.regions;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public IEnumerable<IRegionType> Regions
		{
			get => Header.Regions;
			// Regions read and write only the primary header. The first page header is never
			// touched through this property.
			set => Header = new header { Regions = value };
		}

		/// <summary>
		///     Indicates that header was converted from mc14 or implicitly from mc12
		///     <see langword="true" /> - was converted, <see langword="false" /> in other case
		/// </summary>
		public bool HeaderConvertedFromMC14 =>
			_container.header != null && _container.header.convertedfromSpecified && _container.header.convertedfrom == applicationVersionType.Mathcad14;

		/// <summary>
		///     Indicates that first page header was converted from mc14 or implicitly from mc12
		///     <see langword="true" /> - was converted, <see langword="false" /> in other case
		/// </summary>
		public bool FirstPageHeaderConvertedFromMC14 =>
			_container.firstPageHeader != null && _container.firstPageHeader.convertedfromSpecified &&
			_container.firstPageHeader.convertedfrom == applicationVersionType.Mathcad14;
	}

	/// <summary>
	///     Wrapper for footers container
	/// </summary>
	public class footersContainerWrapper : IRegionCollectionType
	{
		/// <summary>
		///     Name of the root node in the region collection
		/// </summary>
		public const string RootNodeName = "footers";

		private readonly cachedWorksheetRegionType.footersContainer _container;

		public footersContainerWrapper()
		{
			// Both parts start as empty objects rather than null, so the XML always gets a footer
			// and a first-page-footer element.
			_container = new cachedWorksheetRegionType.footersContainer
			{
				footer = new headerFooterRegions(),
				firstPageFooter = new headerFooterRegions()
			};
		}

		public cachedWorksheetRegionType.footersContainer Container => _container;

		/// <summary>
		///     Primary footer of the worksheet
		/// </summary>
		public footer Footer
		{
			get
			{
				// A new footer is built on every read, but it shares the container's regions
				// array. To change the container, go through the setter.
				var footerWrapper = new footer();
				if (_container.footer?.regions != null)
				{
					footerWrapper.regions = _container.footer.regions;
				}

				return footerWrapper;
			}
			set
			{
				if (_container.footer == null)
				{
					_container.footer = new headerFooterRegions();
				}

				// A null value clears the regions but keeps the headerFooterRegions object. Only
				// regions are copied.
				_container.footer.regions = value?.regions;
			}
		}

		/// <summary>
		///     First page footer of the worksheet
		/// </summary>
		public footer FirstPageFooter
		{
			get
			{
				var footerWrapper = new footer();
				if (_container.firstPageFooter?.regions != null)
				{
					footerWrapper.regions = _container.firstPageFooter.regions;
				}

				return footerWrapper;
			}
			set
			{
				if (_container.firstPageFooter == null)
				{
					_container.firstPageFooter = new headerFooterRegions();
				}

				_container.firstPageFooter.regions = value?.regions;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public IEnumerable<IRegionType> Regions
		{
			get => Footer.Regions;
			// Regions read and write only the primary footer. The first page footer is never
			// touched through this property.
			set => Footer = new footer { Regions = value };
		}

		/// <summary>
		///     Indicates that footer was converted from mc14 or implicitly from mc12
		///     <see langword="true" /> - was converted, <see langword="false" /> in other case
		/// </summary>
		public bool FooterConvertedFromMC14 =>
			_container.footer != null && _container.footer.convertedfromSpecified &&
			_container.footer.convertedfrom == applicationVersionType.Mathcad14;

		/// <summary>
		///     Indicates that first page footer was converted from mc14 or implicitly from mc12
		///     <see langword="true" /> - was converted, <see langword="false" /> in other case
		/// </summary>
		public bool FirstPageFooterConvertedFromMC14 =>
			_container.firstPageFooter != null && _container.firstPageFooter.convertedfromSpecified &&
			_container.firstPageFooter.convertedfrom == applicationVersionType.Mathcad14;
	}

	/// <summary>
	///     Serializer for headers container
	/// </summary>
	public class headersContainerRegionCollectionSerializer : IRegionCollectionSerializer
	{
		private headersContainerWrapper _containerWrapper;

		/// <summary>
		/// These are static, so all instances share them, and they are created lazily per
		/// useOverrides value.
		/// </summary>
		private static XmlSerializer _xmlSerializerWithOverrides;
		private static XmlSerializer _xmlSerializerDefault;

		/// <inheritdoc />
		public string RootNodeName => headersContainerWrapper.RootNodeName;
		
		/// <summary>
		///     The <see cref="RootNodeName" /> regard
		/// </summary>
		public headersContainerWrapper ContainerWrapper
		{
			get { return _containerWrapper ?? (_containerWrapper = new headersContainerWrapper()); }
			set => _containerWrapper = value;
		}

		/// <inheritdoc />
		public IEnumerable<IRegionType> Regions
		{
			get => ContainerWrapper.Regions;
			set => ContainerWrapper.Regions = value;
		}
		
		/// <summary>
		///     Serialized <see cref="ContainerWrapper" /> to xml document
		/// </summary>
		/// <param name="xmlContentDocument">Worksheet xml document</param>
		/// <returns>Serialized xml element</returns>
		public XmlElement Serialize(XmlDocument xmlContentDocument, bool useOverrides)
		{
			// Each region gets PreSerialize, but unlike the generic serializer, no protection
			// wrapping is applied here. Null regions are skipped.
			ContainerWrapper.Header.Regions?.Each(
				item =>
				{
					item?.PreSerialize();
				});
			ContainerWrapper.FirstPageHeader.Regions?.Each(
				item =>
				{
					item?.PreSerialize();
				});
			using (var xmlNodeWriter = new XmlNodeWriter(xmlContentDocument))
				GetXmlSerializer(useOverrides).Serialize(xmlNodeWriter, ContainerWrapper.Container);

			// The element is returned only when the document ends up with exactly one child;
			// otherwise the result is null.
			return xmlContentDocument.ChildNodes.Count == 1
				? xmlContentDocument.ChildNodes[0] as XmlElement
				: null;
		}

		/// <summary>
		///     Deserialized the xml element to <see cref="ContainerWrapper" />
		///     and populates <see cref="Regions" /> with regions that was deserialized
		/// </summary>
		/// <param name="regionCollectionXml">Regions xml element</param>
		public void Deserialize(XmlElement regionCollectionXml, bool useOverrides)
		{
			using (var xmlNodeReader = new XmlNodeReader(regionCollectionXml))
			{
				var container =
					GetXmlSerializer(useOverrides).Deserialize(xmlNodeReader) as cachedWorksheetRegionType.headersContainer;
				
				// If the root does not cast to headersContainer, the previous wrapper is kept
				// unchanged.
				if (container != null)
				{
					// A fresh wrapper starts with empty parts, so a missing header element leaves
					// an empty header, not null.
					_containerWrapper = new headersContainerWrapper();
				
					if (container.header != null)
					{
						var headerWrapper = new header();
						// The regions array and the conversion fields are taken from the
						// deserialized header; the array is handed on without a copy.
						headerWrapper.regions = container.header.regions;
						headerWrapper.convertedfrom = container.header.convertedfrom;
						headerWrapper.convertedfromSpecified = container.header.convertedfromSpecified;
						_containerWrapper.Header = headerWrapper;
					}
				
					if (container.firstPageHeader != null)
					{
						var headerWrapper = new header();
						headerWrapper.regions = container.firstPageHeader.regions;
						headerWrapper.convertedfrom = container.firstPageHeader.convertedfrom;
						headerWrapper.convertedfromSpecified = container.firstPageHeader.convertedfromSpecified;
						_containerWrapper.FirstPageHeader = headerWrapper;
					}
				}
			}
		}
		
		private XmlSerializer GetXmlSerializer(bool useOverrides)
		{
			if (useOverrides)
				return _xmlSerializerWithOverrides ??
				       (_xmlSerializerWithOverrides = worksheetRegionType.CreateSerializerWithOverrides(typeof(cachedWorksheetRegionType.headersContainer), RootNodeName));
			return _xmlSerializerDefault ??
			       (_xmlSerializerDefault = worksheetRegionType.CreateDefaultSerializer(typeof(cachedWorksheetRegionType.headersContainer), RootNodeName));
		}
	}
	
	/// <summary>
	///     Serializer for footers container
	/// </summary>
	public class footersContainerRegionCollectionSerializer : IRegionCollectionSerializer
	{
		private footersContainerWrapper _containerWrapper;

		private static XmlSerializer _xmlSerializerWithOverrides;
		private static XmlSerializer _xmlSerializerDefault;

		/// <inheritdoc />
		public string RootNodeName => footersContainerWrapper.RootNodeName;
		
		/// <summary>
		///     The <see cref="RootNodeName" /> regard
		/// </summary>
		public footersContainerWrapper ContainerWrapper
		{
			get { return _containerWrapper ?? (_containerWrapper = new footersContainerWrapper()); }
			set => _containerWrapper = value;
		}

		/// <inheritdoc />
		public IEnumerable<IRegionType> Regions
		{
			get => ContainerWrapper.Regions;
			set => ContainerWrapper.Regions = value;
		}
		
		/// <summary>
		///     Serialized <see cref="ContainerWrapper" /> to xml document
		/// </summary>
		/// <param name="xmlContentDocument">Worksheet xml document</param>
		/// <returns>Serialized xml element</returns>
		public XmlElement Serialize(XmlDocument xmlContentDocument, bool useOverrides)
		{
			// Each region gets PreSerialize, but no protection wrapping is applied here. Null
			// regions are skipped.
			ContainerWrapper.Footer.Regions?.Each(
				item =>
				{
					item?.PreSerialize();
				});
			ContainerWrapper.FirstPageFooter.Regions?.Each(
				item =>
				{
					item?.PreSerialize();
				});
			using (var xmlNodeWriter = new XmlNodeWriter(xmlContentDocument))
				GetXmlSerializer(useOverrides).Serialize(xmlNodeWriter, ContainerWrapper.Container);

			return xmlContentDocument.ChildNodes.Count == 1
				? xmlContentDocument.ChildNodes[0] as XmlElement
				: null;
		}

		/// <summary>
		///     Deserialized the xml element to <see cref="ContainerWrapper" />
		///     and populates <see cref="Regions" /> with regions that was deserialized
		/// </summary>
		/// <param name="regionCollectionXml">Regions xml element</param>
		public void Deserialize(XmlElement regionCollectionXml, bool useOverrides)
		{
			using (var xmlNodeReader = new XmlNodeReader(regionCollectionXml))
			{
				var container =
					GetXmlSerializer(useOverrides).Deserialize(xmlNodeReader) as cachedWorksheetRegionType.footersContainer;
				
				// If the root does not cast to footersContainer, the previous wrapper is kept
				// unchanged.
				if (container != null)
				{
					// A fresh wrapper starts with empty parts, so a missing footer element leaves
					// an empty footer, not null.
					_containerWrapper = new footersContainerWrapper();
				
					if (container.footer != null)
					{
						var footerWrapper = new footer();
						// The regions array and the conversion fields are taken from the
						// deserialized footer; the array is handed on without a copy.
						footerWrapper.regions = container.footer.regions;
						footerWrapper.convertedfrom = container.footer.convertedfrom;
						footerWrapper.convertedfromSpecified = container.footer.convertedfromSpecified;
						_containerWrapper.Footer = footerWrapper;
					}
				
					if (container.firstPageFooter != null)
					{
						var footerWrapper = new footer();
						footerWrapper.regions = container.firstPageFooter.regions;
						footerWrapper.convertedfrom = container.firstPageFooter.convertedfrom;
						footerWrapper.convertedfromSpecified = container.firstPageFooter.convertedfromSpecified;
						_containerWrapper.FirstPageFooter = footerWrapper;
					}
				}
			}
		}
		
		private XmlSerializer GetXmlSerializer(bool useOverrides)
		{
			if (useOverrides)
				return _xmlSerializerWithOverrides ??
				       (_xmlSerializerWithOverrides = worksheetRegionType.CreateSerializerWithOverrides(typeof(cachedWorksheetRegionType.footersContainer), RootNodeName));
			return _xmlSerializerDefault ??
			       (_xmlSerializerDefault = worksheetRegionType.CreateDefaultSerializer(typeof(cachedWorksheetRegionType.footersContainer), RootNodeName));
		}
	}
}
