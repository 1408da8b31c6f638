/*
 * Base XmlResolver that serves every entity it is asked for from the executing assembly's embedded
 * resources. GetEntity asks the subclass's SchemaName for a short name, and GetStream inserts that
 * name into the format string to build the resource name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Valbeza.Serialization
{
    public abstract class ValbezaXmlResolver : XmlResolver
    {
        protected string _fullSchemaNameFormat;

        protected ValbezaXmlResolver(string fullSchemaNameFormat)
        {
            _fullSchemaNameFormat = fullSchemaNameFormat;
        }

        #region XmlResolver

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            // The role and requested type are ignored, so the result is always a Stream or null.
            string schemaName = SchemaName(absoluteUri);
            return GetStream(schemaName);
        }

        protected abstract string SchemaName(Uri absoluteUri);

        #endregion

        #region public

        public Stream GetStream(string schemaName)
        {
            var currentAssembly = Assembly.GetExecutingAssembly();
            // For example, "Valbeza.Mathcad14.schema.{0}" with "worksheet30.xsd" gives
            // "Valbeza.Mathcad14.schema.worksheet30.xsd".
            var fullSchemaName = string.Format(_fullSchemaNameFormat, schemaName);

            // Returns null when no resource has that name.
            return currentAssembly.GetManifestResourceStream(fullSchemaName);
        }

        #endregion
    }
}
