using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Valbeza.Xml;

namespace Valbeza.Serialization
{
    public class SpiritResolver : ValbezaXmlResolver
    {
        #region Construction

        private static SpiritResolver _instance;

        private SpiritResolver() : base("Valbeza.Schemas.{0}")
        {}

        public static SpiritResolver Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new SpiritResolver();
                }
                return _instance;
            }
        }

        #endregion

        #region Public overrides

        public static void InitializeDocument(XmlDocument xmlDoc, string schemaName)
        {
            // The schema set is built once per schema name and then shared. Every document with
            // the same name gets the same compiled set object.
            var schemaData = SchemasManager.GetSchemaData(data => data.SchemaName == schemaName);
            if (schemaData == null)
            {
                schemaData = new SchemasManager.SchemaData(schemaName);
                SchemasManager.RuntimeSchemaDatas.Add(schemaData);
            }
            xmlDoc.Schemas = schemaData.CompiledSchemaSet;
        }

        /// <summary>
        /// Builds a path from namespace-qualified steps. For example, prefix "//", ns "ws" and
        /// parameters "a", "b" give "//ws:a/ws:b". At least one parameter is expected, so that a
        /// trailing "/" exists to drop.
        /// </summary>
        public static string SimpleXpathCreator(string prefix, string ns, params string[] parameters)
        {
            var str = new StringBuilder();
            str.Append(prefix);
            foreach (var param in parameters)
            {
                str.Append(ns + ":" + param + "/");
            }

            str.Remove(str.ToString().LastIndexOf("/"), 1);

            return str.ToString();
        }


        public static XmlNode WorksheetRootNode(XmlNode xmlContentDocument, XmlNamespaceManager nameSpaceManager, string rootNodeName)
        {
            // The namespace manager must define the "ws" prefix. The first match anywhere in the
            // document is returned, or null if there is none.
            string xPath = $"//ws:{rootNodeName}";
            return xmlContentDocument.SelectSingleNode(xPath, nameSpaceManager);
        }

        protected override string SchemaName(Uri absoluteUri)
        {
            var segments = absoluteUri.Segments;
            var lastElementIdx = segments.Length - 1;
            var schemaName = segments[lastElementIdx];
            var nspace = string.Empty;

            // The inner DTD returns fully qualified absolute URI (file://XMLSchema.dtd ...)
            // which needs to be converted to a relative path within this assembly:
            if ("EN" == schemaName)
            {
                schemaName = "XMLSchema.dtd";

                // It's a DTD inside a Spirit schema, find the last subfolder on the schema path
                lastElementIdx = 0;
            }
            else if ("datatypes.dtd" == schemaName)
            {
                // It's a DTD from Windows machine, find the last subfolder on the schema path
                lastElementIdx = 0;
            }
            else if ("Math50.xsd" == schemaName || "units10.xsd" == schemaName || "provenance10.xsd" == schemaName ||
                     "worksheet50.xsd" == schemaName || "SimpleTypes.xsd" == schemaName || "calculation10.xsd" == schemaName)
            {
                // These schemas live under the "Mathcad" namespace
                nspace = "Mathcad";
            }

            if (string.Empty == nspace)
            {
                // The general case - don't know what it is, take the last subfolder on the schema path as nspace
                if (lastElementIdx > 0)
                {
                    nspace = segments[lastElementIdx - 1].Trim("/".ToCharArray());
                }
                else
                {
                    // Maybe not W3C - but we can't let the app crash and will need to investigate this to correct
                    DebugTools.DevAssert(false, "Unknown schema filename - if new schema file was added, add its path here...");
                    nspace = "W3C";
                }
            }

            // Combined with the base format this gives, for example,
            // "Valbeza.Schemas.Mathcad.worksheet50.xsd".
            schemaName = $"{nspace}.{schemaName}";

            return schemaName;
        }

        #endregion
    }
}
