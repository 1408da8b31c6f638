/*
 * Moves a worksheet's application and format metadata between XML and a shared serialization
 * helper. ReadXml deserializes a generated properties element and copies its names and versions
 * into the helper. It rejects files whose format version is newer than the current one, then
 * records the version of each schema name it recognizes. WriteXml builds the same element from the
 * helper, adding build, architecture and culture details. Both directions report that validation
 * is required.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Valbeza.PersistentDataObjects;
using Valbeza.Serialization;
using Valbeza.Xml;
using static Valbeza.Xml.SchemasManager;

namespace Valbeza.Core.Serialization
{
    /// <summary>
    /// Reads and writes the application properties of a worksheet.
    /// </summary>
    public class ApplicationPropertiesXmlSerializable : IXmlSerializable, IShouldValidate
    {
        /// <summary>
        /// The helper to use in serialization.
        /// </summary>
        private readonly ISerializationHelper _helper;

        /// <summary>
        /// The helper is the shared state of this class: ReadXml writes into it and WriteXml reads
        /// from it. It is not checked for null here.
        /// </summary>
        public ApplicationPropertiesXmlSerializable(ISerializationHelper helper)
        {
            _helper = helper;
        }

        /// <summary>
        /// Returns a Schema for this object.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return App.Schema;
        }

        /// <summary>
        /// Initialize the object from and Xml stream.
        /// </summary>
        /// <param name="reader">Xml stream reader.</param>
        public void ReadXml(XmlReader reader)
        {
            var properties = (propertiesType)propertiesType.XmlSerializer.Deserialize(reader);
            _helper.ApplicationName = properties.application;
            // new Version needs at least two parts. For example "12.0" gives Major 12 and Minor 0,
            // while "12" or a missing value makes this line throw.
            _helper.AppVersion = new Version(properties.appVersion.Value);
            _helper.Release = properties.appVersion.release;
            _helper.FormatVersion = new Version(properties.serializationVersion.Value);
            _helper.EngineVersion = properties.engineVersion;

            // The helper fields above are already set when this check runs, so the helper keeps
            // the newer file's values even when the exception is thrown. Example: with a current
            // format of 3.1, a file at 3.2 throws and a file at 3.0 passes.
            if (XmlWorksheetData.CurrentFormatVersion < new Version(properties.serializationVersion.Value))
            {
                throw new IncompatibleFormatWorksheetException();
            }

            // A file may omit the list, which leaves SerializedSchemaVersions untouched.
            if (properties.schemaPropertiesList != null)
            {
                foreach (var schemaProperties in properties.schemaPropertiesList)
                {
                    SchemaNameEnum schemaName;
                    // Names that do not parse to a known schema are skipped without error, so a
                    // file that lists a schema this build lacks still loads.
                    if (EnumHelper.TryParse(schemaProperties.name, out schemaName))
                    {
                        _helper.SerializedSchemaVersions.Add(schemaName, new Version(schemaProperties.version));
                    }
                }
            }
        }

        /// <summary>
        /// Write the object to an Xml stream.
        /// </summary>
        /// <param name="writer">Xml stream writer.</param>
        public void WriteXml(XmlWriter writer)
        {
            var schemaPropertiesList = new List<schemaPropertiesType>();
            foreach (var schemaVersion in _helper.SerializedSchemaVersions)
            {
                // The enum name and the Version text written here are what ReadXml parses back
                // with EnumHelper.TryParse and new Version.
                schemaPropertiesList.Add(new schemaPropertiesType { name = schemaVersion.Key.ToString(), version = schemaVersion.Value.ToString() });
            }
            var properties = new propertiesType
            {
                application = _helper.ApplicationName,
                appVersion = new propertiesTypeAppVersion { Value = _helper.AppVersion.ToString(), release = _helper.Release },
                serializationVersion = new propertiesTypeSerializationVersion { Value = _helper.FormatVersion.ToString(), architecture = XmlWorksheetData.Architecture, architectureSpecified = true, Culture = CultureInfo.CurrentCulture.ToString(), UiCulture = CultureInfo.CurrentUICulture.ToString() },
                engineVersion = _helper.EngineVersion,
                build = XmlWorksheetData.BuildId,
                schemaPropertiesList = schemaPropertiesList.ToArray()
            };
            propertiesType.XmlSerializer.Serialize(writer, properties);
        }

        /// <summary>
        /// Indicates steps down the call stack should validate.
        /// </summary>
        public bool ShouldValidateOnWrite
        {
            // Both flags are constant true, so validation is requested for every read and every
            // write.
            get { return true; }
        }

        /// <summary>
        /// Indicates steps down the call stack should validate.
        /// </summary>
        public bool ShouldValidateOnRead
        {
            get { return true; }
        }
    }
}
