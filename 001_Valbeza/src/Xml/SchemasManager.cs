/*
 * Maps a fixed set of schema identifiers to SchemaData entries, each holding a schema file name.
 * Each entry reads its XSD through SpiritResolver on first use, then builds and compiles a schema
 * set from it, and caches both results. The named static properties return the fixed entries
 * directly. GetSchemaData searches the fixed entries first and then the runtime list, and returns
 * the first entry the predicate accepts, or null. CompiledSchemaSet reads Schema itself, so
 * callers need no particular call order.
 */
using System.IO;
using System.Xml.Schema;

namespace Valbeza.Xml;

public static class SchemasManager
{
	public class SchemaData
	{
		private XmlSchema _schema;

		private XmlSchemaSet _schemaSet;

		public string SchemaName { get; private set; }

		public XmlSchema Schema
		{
			get
			{
				if (_schema == null)
				{
					// Loaded lazily on first use and cached. This is not thread-safe.
					using (Stream stream = Valbeza.Serialization.SpiritResolver.Instance.GetStream(SchemaName))
					{
						_schema = XmlSchema.Read(stream, null);
					}
				}
				return _schema;
			}
		}

		public XmlSchemaSet CompiledSchemaSet
		{
			get
			{
				if (_schemaSet == null)
				{
					// The resolver is set before Add and Compile so that includes and imports
					// inside the schema are resolved through the same resolver that supplied the
					// main file.
					var schemaSet = new XmlSchemaSet
					{
						XmlResolver = Valbeza.Serialization.SpiritResolver.Instance
					};
					schemaSet.Add(Schema);
					schemaSet.Compile();
					// The cache is assigned only after Compile returns, so a compile that throws
					// leaves it empty and the next read tries again.
					_schemaSet = schemaSet;
				}
				return _schemaSet;
			}
		}

		public SchemaData(string name)
		{
			SchemaName = name;
		}

		/// <summary>
		/// Lets a SchemaData be passed wherever its name string is expected; a null instance
		/// converts to null instead of throwing.
		/// </summary>
		public static implicit operator string(SchemaData data)
		{
			return data?.SchemaName;
		}
	}

	public enum SchemaNameEnum
	{
		App,
		Worksheet,
		Math,
		Presentation,
		Calculation,
		Integration,
		Provenance,
		Units,
		Result,
		SimpleTypes
	}

	public static readonly Dictionary<SchemaNameEnum, SchemaData> ConstantSchemaDatas = new Dictionary<SchemaNameEnum, SchemaData>
	{
		{
			SchemaNameEnum.App,
			new SchemaData("Mathcad.app.xsd")
		},
		{
			SchemaNameEnum.Worksheet,
			new SchemaData("Mathcad.worksheet50.xsd")
		},
		{
			SchemaNameEnum.Math,
			new SchemaData("Mathcad.Math50.xsd")
		},
		{
			SchemaNameEnum.Presentation,
			new SchemaData("Mathcad.presentation10.xsd")
		},
		{
			SchemaNameEnum.Calculation,
			new SchemaData("Mathcad.calculation10.xsd")
		},
		{
			SchemaNameEnum.Integration,
			new SchemaData("Mathcad.integration10.xsd")
		},
		{
			SchemaNameEnum.Provenance,
			new SchemaData("Mathcad.provenance10.xsd")
		},
		{
			SchemaNameEnum.Units,
			new SchemaData("Mathcad.units10.xsd")
		},
		{
			SchemaNameEnum.Result,
			new SchemaData("Mathcad.result10.xsd")
		},
		{
			SchemaNameEnum.SimpleTypes,
			new SchemaData("Mathcad.SimpleTypes.xsd")
		}
	};

	/// <summary>
	/// Entries added here are searched by GetSchemaData only after every fixed entry, so they
	/// cannot take the place of a fixed entry that the same predicate accepts.
	/// </summary>
	public static List<SchemaData> RuntimeSchemaDatas = new List<SchemaData>();

	public static SchemaData App => ConstantSchemaDatas[SchemaNameEnum.App];

	public static SchemaData Worksheet50 => ConstantSchemaDatas[SchemaNameEnum.Worksheet];

	public static SchemaData Math50 => ConstantSchemaDatas[SchemaNameEnum.Math];

	public static SchemaData Presentation10 => ConstantSchemaDatas[SchemaNameEnum.Presentation];

	public static SchemaData Calculation10 => ConstantSchemaDatas[SchemaNameEnum.Calculation];

	public static SchemaData Integration10 => ConstantSchemaDatas[SchemaNameEnum.Integration];

	public static SchemaData Provenance10 => ConstantSchemaDatas[SchemaNameEnum.Provenance];

	public static SchemaData Units10 => ConstantSchemaDatas[SchemaNameEnum.Units];

	public static SchemaData Result10 => ConstantSchemaDatas[SchemaNameEnum.Result];

	public static SchemaData SimpleTypes => ConstantSchemaDatas[SchemaNameEnum.SimpleTypes];

	/// <summary>
	/// The predicate is called on each candidate in turn until one returns true; null means no
	/// fixed or runtime entry matched.
	/// </summary>
	public static SchemaData GetSchemaData(Func<SchemaData, bool> compareFunc)
	{
		SchemaData schemaData = null;
		foreach (SchemaData value in ConstantSchemaDatas.Values)
		{
			if (compareFunc(value))
			{
				schemaData = value;
				break;
			}
		}
		// Runtime entries are consulted only when no fixed entry matched.
		if (schemaData == null)
		{
			foreach (SchemaData runtimeSchemaData in RuntimeSchemaDatas)
			{
				if (compareFunc(runtimeSchemaData))
				{
					schemaData = runtimeSchemaData;
					break;
				}
			}
		}
		return schemaData;
	}
}
