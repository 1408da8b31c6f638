using System.ComponentModel;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using Valbeza.PersistentData;
using Valbeza.PersistentDataObjects;
using Valbeza.Serialization;
using Valbeza.Xml;

namespace Valbeza.PersistentData
{
	/// <summary>
	/// A collection of regions that readies each of its regions before it is serialized.
	/// </summary>
	public abstract class RegionCollectionPreSerializer : IHasPreSerialize
	{
		[XmlIgnore]
		public abstract IEnumerable<IRegionType> Regions { get; set; }

		public void PreSerialize()
		{
			Regions?.Each(region => region?.PreSerialize());
		}
	}
}

namespace Valbeza.PersistentDataObjects
{
	/// <summary>
	/// What every region holds: its id, size, conversion record and display options. The item
	/// element and the annotation list are declared by each region type, with the elements that
	/// the type allows.
	/// </summary>
	[Serializable]
	[XmlType(Namespace = XmlWorksheetData.worksheet50)]
	public abstract class regionBase : IRegionType
	{
		[XmlIgnore]
		public abstract object Item { get; set; }

		[XmlIgnore]
		public abstract string[] mc14conversionlossannotations { get; set; }

		[XmlAttribute(xmlWorksheetNodeNames.AttRegionId)]
		public string regionid { get; set; }

		[XmlAttribute(xmlWorksheetNodeNames.AttHeight)]
		public double height { get; set; }

		[XmlIgnore]
		public bool heightSpecified { get; set; }

		[XmlAttribute(xmlWorksheetNodeNames.AttWidth)]
		public double width { get; set; }

		[XmlIgnore]
		public bool widthSpecified { get; set; }

		[XmlAttribute("actual-width")]
		public double actualWidth { get; set; }

		[XmlIgnore]
		public bool actualWidthSpecified { get; set; }

		[XmlAttribute("actual-height")]
		public double actualHeight { get; set; }

		[XmlIgnore]
		public bool actualHeightSpecified { get; set; }

		[XmlAttribute(xmlWorksheetNodeNames.AttConvertedFrom)]
		public applicationVersionType convertedfrom { get; set; }

		[XmlIgnore]
		public bool convertedfromSpecified { get; set; }

		[XmlAttribute(xmlWorksheetNodeNames.Tag)]
		public string Tag { get; set; }

		[XmlAttribute(xmlWorksheetNodeNames.ShowBorder)]
		[DefaultValue(false)]
		public bool ShowBorder { get; set; }

		public void SetHeight(double newHeight)
		{
			height = newHeight;
			heightSpecified = true;
		}

		public void SetWidth(double newWidth)
		{
			width = newWidth;
			widthSpecified = true;
		}

		/// <summary>
		/// True when the conversion from the older format lost something, as its annotations say.
		/// </summary>
		[XmlIgnore]
		public bool mc14conversionloss => mc14conversionlossannotations.IsNotEmpty();

		[XmlIgnore]
		public bool ConvertedFromMC14 => convertedfromSpecified && convertedfrom == applicationVersionType.Mathcad14;

		[XmlIgnore]
		public IS11NProvider S11NProvider { get; set; }

		/// <summary>
		/// Hands the provider on to the item, which may pack parts of its own, and readies an item
		/// that holds regions.
		/// </summary>
		public void PreSerialize()
		{
			if (Item is IS11NConsumer consumer)
			{
				consumer.S11NProvider = S11NProvider;
			}
			if (Item is IHasPreSerialize preSerialize)
			{
				preSerialize.PreSerialize();
			}
		}
	}

	/// <summary>
	/// A region placed on the page (or in a header, footer or area) at a top and left position.
	/// </summary>
	[Serializable]
	[XmlType(Namespace = XmlWorksheetData.worksheet50)]
	public abstract class regionInWhiteboardBase : regionBase, IRegionInWhiteboardType
	{
		[XmlAttribute("top")]
		public double top { get; set; }

		[XmlAttribute("left")]
		public double left { get; set; }

		[XmlIgnore]
		public Point Location
		{
			get => new Point(left, top);
			set
			{
				left = value.X;
				top = value.Y;
			}
		}
	}

	/// <summary>
	/// A region embedded in a text region at a caret position.
	/// </summary>
	[Serializable]
	[XmlType(Namespace = XmlWorksheetData.worksheet50)]
	public abstract class regionInTextBase : regionBase, IRegionInTextType
	{
		[XmlAttribute("text-caret-position")]
		public string textcaretposition { get; set; }
	}

	/// <summary>
	/// A region of the worksheet, of an area and of a protected part.
	/// </summary>
	[Serializable]
	[XmlType(Namespace = XmlWorksheetData.worksheet50)]
	public class worksheetRegionType : regionInWhiteboardBase
	{
		private object itemField;

		private string[] mc14conversionlossannotationsField;

		[XmlElement("Area", typeof(AreaType), Order = 0)]
		[XmlElement("ProtectedItem", typeof(ProtectedItemType), Order = 0)]
		[XmlElement("chartComponent", typeof(chartComponentType), Order = 0)]
		[XmlElement("excelComponent", typeof(excelComponentType), Order = 0)]
		[XmlElement("math", typeof(mathType), Order = 0)]
		[XmlElement("oleObject", typeof(oleObjectRegionType), Order = 0)]
		[XmlElement("picture", typeof(pictureType), Order = 0)]
		[XmlElement("plot", typeof(plotType), Order = 0)]
		[XmlElement("reference", typeof(includeWorksheetType), Order = 0)]
		[XmlElement("solveblock", typeof(solveBlockType), Order = 0)]
		[XmlElement("spec-table", typeof(worksheetRegionTypeSpectable), Order = 0)]
		[XmlElement("text", typeof(textType), Order = 0)]
		public override object Item
		{
			get => itemField;
			set => itemField = value;
		}

		[XmlArray(xmlWorksheetNodeNames.MC14ConversionLossAnnotationList, Order = 1)]
		[XmlArrayItem(xmlWorksheetNodeNames.Annotation, IsNullable = false)]
		public override string[] mc14conversionlossannotations
		{
			get => mc14conversionlossannotationsField;
			set => mc14conversionlossannotationsField = value;
		}

		/// <summary>
		/// Overrides that the host adds before the first serializer with overrides is made; they
		/// apply to every serializer that <see cref="CreateSerializerWithOverrides"/> makes.
		/// </summary>
		public static XmlAttributeOverrides SerializerOverrides { get; } = new XmlAttributeOverrides();

		public static XmlSerializer CreateDefaultSerializer(Type type, string rootNodeName)
		{
			return CreateSerializer(type, rootNodeName, null);
		}

		public static XmlSerializer CreateSerializerWithOverrides(Type type, string rootNodeName)
		{
			return CreateSerializer(type, rootNodeName, SerializerOverrides);
		}

		private static XmlSerializer CreateSerializer(Type type, string rootNodeName, XmlAttributeOverrides overrides)
		{
			var root = new XmlRootAttribute(rootNodeName) { Namespace = XmlWorksheetData.worksheet50 };
			using (new XmlSerializerCreationWrapper())
			{
				return new XmlSerializer(type, overrides, Type.EmptyTypes, root, XmlWorksheetData.worksheet50);
			}
		}
	}

	/// <summary>
	/// Keeps an element's attributes and content as they were read, so that writing it gives back
	/// the same XML. The schema types whose content this library does not read derive from it.
	/// </summary>
	[Serializable]
	public abstract class opaqueXmlType
	{
		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr { get; set; }

		[XmlAnyElement]
		[XmlText]
		public XmlNode[] Any { get; set; }
	}

	[Serializable]
	[XmlType(Namespace = "http://schemas.selnozo.com/math50")]
	public class mathType : opaqueXmlType
	{
	}

	[Serializable]
	[XmlType(Namespace = XmlWorksheetData.worksheet50)]
	public class pictureType : opaqueXmlType
	{
	}

	[Serializable]
	[XmlType(Namespace = XmlWorksheetData.worksheet50)]
	public class plotType : opaqueXmlType
	{
	}

	[Serializable]
	[XmlType(Namespace = XmlWorksheetData.worksheet50)]
	public class includeWorksheetType : opaqueXmlType
	{
	}

	[Serializable]
	[XmlType(Namespace = "http://schemas.valbeza.com/mathcad/settings/calculation10")]
	public class calculation : opaqueXmlType
	{
	}

	public static class MC14AnnotationProviderExtensions
	{
		/// <summary>
		/// Records the annotation once in the provider's local list.
		/// </summary>
		public static void AddMC14ConversionLossAnnotations(this IMC14AnnotationProvider provider, MC14ConversionAnnotationType annotation)
		{
			if (provider.MC14ConversionLossAnnotationsLocal == null)
			{
				provider.MC14ConversionLossAnnotationsLocal = new List<string>();
			}
			var name = annotation.ToString();
			if (!provider.MC14ConversionLossAnnotationsLocal.Contains(name))
			{
				provider.MC14ConversionLossAnnotationsLocal.Add(name);
			}
		}
	}
}

namespace Valbeza.PersistentData
{
	[Serializable]
	[XmlType(Namespace = XmlWorksheetData.worksheet50)]
	public class oleObjectRegionType : opaqueXmlType
	{
	}

	[Serializable]
	[XmlType(Namespace = XmlWorksheetData.worksheet50)]
	public class excelContainerType : opaqueXmlType
	{
	}

	/// <summary>
	/// The persistent data of an embedded OLE object: what kind of external object it is and the
	/// size of its viewport.
	/// </summary>
	public interface IOleObjectPersistentData
	{
		ExternalObjectType ObjectType { get; }
		Size GetOleViewportSize();
	}

	/// <summary>
	/// The viewport size that every OLE container stores, in device-independent units.
	/// </summary>
	[Serializable]
	[XmlType(Namespace = XmlWorksheetData.worksheet50)]
	public abstract class oleBaseContainerType
	{
		[XmlAttribute(xmlWorksheetNodeNames.AttDisplayWidth)]
		public double displaywidth { get; set; }

		[XmlAttribute(xmlWorksheetNodeNames.AttDisplayHeight)]
		public double displayheight { get; set; }

		protected abstract ExternalObjectType ExternalObjectType { get; }

		[XmlIgnore]
		public ExternalObjectType ObjectType => ExternalObjectType;

		public Size GetOleViewportSize()
		{
			return new Size(displaywidth, displayheight);
		}

		public void CopyFrom(IOleSizeData sizeData)
		{
			displaywidth = sizeData.OleViewportSize.Width;
			displayheight = sizeData.OleViewportSize.Height;
		}
	}
}
