/*
 * Holds the namespace URIs and prefixes of two worksheet XML formats: a newer one built on
 * worksheet50 and math50, and an older one built on worksheet30 and math30. It builds
 * XmlNamespaceManager instances that bind those prefixes. It also exposes version data: fixed
 * versions taken from AppVersionProvider, plus a stream name and a build id read once from
 * attributes of the executing assembly and then cached. The two shared managers are created at
 * type initialization over their own new documents. Callers that work with a particular document
 * can create a manager over that document's name table instead. The element helpers create math
 * elements under the "ml" prefix in the namespace of the chosen format.
 */
using System.Reflection;
using System.Xml;
using Valbeza.License;
using Valbeza.PersistentDataObjects;
using Valbeza.Services;

namespace Valbeza.Xml;

/// <summary>
/// This class provides the XML data needed to generate and process Prime 8+ worksheets.
/// This includes the proper schema, [System.Xml.XmlNamespaceManager]
/// and [System.Xml.XmlDocument] prefixes needed to generate correct XML.
/// </summary>
/// <remarks>
/// This class is intended to support both .mcdx and .mcd XML and provide
/// the same helpers for both.
/// </remarks>
public static class XmlWorksheetData
{
	public const string worksheet30 = "http://schemas.selnozo.com/worksheet30";

	public const string worksheet50 = "http://schemas.selnozo.com/worksheet50";

	public const string xmlSchemaInstance = "http://www.w3.org/2001/XMLSchema-instance";

	public const string markupCompatibility = "http://schemas.openxmlformats.org/markup-compatibility/2006";

	public const string officeDocumentRelationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

	public const string packageRelationship = "http://schemas.openxmlformats.org/package/2006/relationships";

	public const string math30 = "http://schemas.selnozo.com/math30";

	public const string math50 = "http://schemas.selnozo.com/math50";

	public const string units10 = "http://schemas.selnozo.com/units10";

	public const string provenance10 = "http://schemas.selnozo.com/provenance10";

	public const string calculation10 = "http://schemas.valbeza.com/mathcad/settings/calculation10";

	public const string presentation10 = "http://schemas.valbeza.com/mathcad/settings/presentation10";

	/// <summary>
	/// The namespace reserved for namespace declarations; XmlNodeWriter places xmlns attributes in
	/// it so that declaration lookups find them.
	/// </summary>
	public const string aliasPrefix = "http://www.w3.org/2000/xmlns/";

	/// <summary>
	/// Serves both as the name of a default namespace declaration attribute and as the prefix of
	/// prefixed declarations.
	/// </summary>
	public const string xmlns = "xmlns";

	public const string xamlPresentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

	public const string xsi = "xsi";

	public const string ve = "ve";

	public const string r = "r";

	public const string ws = "ws";

	public const string ml = "ml";

	public const string u = "u";

	public const string p = "p";

	public const string cl = "cl";

	public const string MathcadPrime = "MathcadPrime";

	public const string ProductName = "VALBEZA Mathcad";

	public const string EngNbProductName = "Creo Engineering Notebook";

	public const string EngNbPlusProductName = "Creo+ Engineering Notebook";

	public const string OptionsName = "Options";

	private static string? _stream;

	private static string? _buildId;

	/// <summary>
	/// Built once at type initialization over the name table of a new, otherwise unused document.
	/// </summary>
	public static XmlNamespaceManager McdxNameSpaceManager = createMcdxNamespaceManager();

	public static XmlNamespaceManager Mathcad14NameSpaceManager = createMathcad14NamespaceManager();

	public static readonly Version CurrentAppVersion = AppVersionProvider.CurrentAppVersion;

	public static readonly Version CurrentFormatVersion = AppVersionProvider.CurrentFormatVersion;

	public static readonly Version CurrentEngNbVersion = AppVersionProvider.CurrentEngNbVersion;

	public static readonly string AppVersionName = string.Format("Prime {0}", CurrentAppVersion);

	/// <summary>
	/// The choice follows the bitness of the running process, not of the operating system.
	/// </summary>
	public static readonly propertiesTypeSerializationVersionArchitecture Architecture = ((!Environment.Is64BitProcess) ? propertiesTypeSerializationVersionArchitecture.x86 : propertiesTypeSerializationVersionArchitecture.x64);

	/// <summary>
	/// The data stream version of the acquired Creo license. It is Prime + "X" where X could be 10 or 11, or some other unidentified value.
	/// </summary>
	/// <remarks>
	/// This should not be confused with AppVersion. In the current release it does not identify the version of Prime.
	/// </remarks>
	public static string Stream
	{
		get
		{
			if (_stream == null)
			{
				// The attribute is read once from the executing assembly. When it or its value is
				// missing, "Not Specified" is cached, so the lookup is not repeated.
				AssemblyStreamAttribute assemblyStreamAttribute = Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyStreamAttribute)) as AssemblyStreamAttribute;
				_stream = ((assemblyStreamAttribute != null && assemblyStreamAttribute.Stream != null) ? assemblyStreamAttribute.Stream : "Not Specified");
			}
			return _stream;
		}
	}

	/// <summary>
	/// The Build ID stored in AssemblyInfo - this is captured when an assembly is created,
	/// but isn't stored in the executable.
	/// </summary>
	public static string? BuildId
	{
		get
		{
			if (_buildId == null)
			{
				// A missing attribute or value is cached as an empty string, which stops repeated
				// lookups, while the getter still reports null in that case.
				AssemblyBuildIdAttribute assemblyBuildIdAttribute = Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyBuildIdAttribute)) as AssemblyBuildIdAttribute;
				_buildId = ((assemblyBuildIdAttribute != null && assemblyBuildIdAttribute.BuildId != null) ? assemblyBuildIdAttribute.BuildId : string.Empty);
			}
			if (!string.IsNullOrEmpty(_buildId))
			{
				return _buildId;
			}
			return null;
		}
	}

	/// <summary>
	/// The XSD version used for reading and writing mcdx and mcd files. Also shown in the about dialog box.
	/// </summary>
	public static string VersionName
	{
		get
		{
			// The variant version is returned only when a license manager instance exists and one
			// of the two variant flags is true; otherwise the formatted application version name
			// is used.
			if (LicenseManager.Instance != null && (ApplicationVariant.IsEngNb == true || ApplicationVariant.IsEngNbPlus == true))
			{
				return CurrentEngNbVersion.ToString();
			}
			return AppVersionName;
		}
	}

	/// <summary>
	/// Passing a document builds the manager over that document's name table, so it can resolve
	/// prefixes in XPath queries against that document; with no argument, a new empty document
	/// supplies the table.
	/// </summary>
	public static XmlNamespaceManager createMcdxNamespaceManager(XmlDocument xmlDocument = null)
	{
		if (xmlDocument == null)
		{
			xmlDocument = new XmlDocument();
		}
		XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
		// XPath treats unprefixed names as having no namespace even when a default is registered
		// here, so "ws" is bound to the same URI to give XPath expressions a usable prefix for
		// worksheet elements.
		xmlNamespaceManager.AddNamespace(string.Empty, "http://schemas.selnozo.com/worksheet50");
		xmlNamespaceManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
		xmlNamespaceManager.AddNamespace("ve", "http://schemas.openxmlformats.org/markup-compatibility/2006");
		xmlNamespaceManager.AddNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
		xmlNamespaceManager.AddNamespace("ws", "http://schemas.selnozo.com/worksheet50");
		// Only the newer format's manager binds "cl"; the older one has no calculation prefix.
		xmlNamespaceManager.AddNamespace("cl", "http://schemas.valbeza.com/mathcad/settings/calculation10");
		AddMcdxMLNamespaces(xmlNamespaceManager);
		return xmlNamespaceManager;
	}

	/// <summary>
	/// Same layout as createMcdxNamespaceManager, but the default namespace, "ws" and "ml" point to
	/// the older format's worksheet30 and math30.
	/// </summary>
	public static XmlNamespaceManager createMathcad14NamespaceManager(XmlDocument xmlDocument = null)
	{
		if (xmlDocument == null)
		{
			xmlDocument = new XmlDocument();
		}
		XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
		xmlNamespaceManager.AddNamespace(string.Empty, "http://schemas.selnozo.com/worksheet30");
		xmlNamespaceManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
		xmlNamespaceManager.AddNamespace("ve", "http://schemas.openxmlformats.org/markup-compatibility/2006");
		xmlNamespaceManager.AddNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
		xmlNamespaceManager.AddNamespace("ws", "http://schemas.selnozo.com/worksheet30");
		AddMathcad14MLNamespaces(xmlNamespaceManager);
		return xmlNamespaceManager;
	}

	/// <summary>
	/// Only "ml" differs between this method and AddMcdxMLNamespaces; "u" and "p" map to the same
	/// URIs in both.
	/// </summary>
	public static void AddMathcad14MLNamespaces(XmlNamespaceManager nmsmgr)
	{
		nmsmgr.AddNamespace("ml", "http://schemas.selnozo.com/math30");
		nmsmgr.AddNamespace("u", "http://schemas.selnozo.com/units10");
		nmsmgr.AddNamespace("p", "http://schemas.selnozo.com/provenance10");
	}

	public static void AddMcdxMLNamespaces(XmlNamespaceManager nmsmgr)
	{
		nmsmgr.AddNamespace("ml", "http://schemas.selnozo.com/math50");
		nmsmgr.AddNamespace("u", "http://schemas.selnozo.com/units10");
		nmsmgr.AddNamespace("p", "http://schemas.selnozo.com/provenance10");
	}

	public static XmlElement CreateMathcad14MLElement(XmlDocument document, string localName)
	{
		return CreateMLElement(document, localName, "http://schemas.selnozo.com/math30");
	}

	/// <summary>
	/// The prefix is always "ml"; namespaceURI selects which format's math namespace the element
	/// belongs to.
	/// </summary>
	public static XmlElement CreateMLElement(XmlDocument document, string localName, string namespaceURI)
	{
		return document.CreateElement("ml", localName, namespaceURI);
	}

	public static XmlElement CreateMcdxMLElement(XmlDocument document, string localName)
	{
		return CreateMLElement(document, localName, "http://schemas.selnozo.com/math50");
	}

	/// <summary>
	/// Returns the root element of a new document parsed from the string, and LoadXml throws
	/// XmlException on malformed input. Because the element belongs to that new document, it must
	/// be imported before it can be added to another document.
	/// </summary>
	public static XmlNode XmlElementFromString(string xml)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(xml);
		return xmlDocument.DocumentElement;
	}
}
