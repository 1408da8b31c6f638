/*
 * Builds and compiles the schema set of an XmlDocument from embedded resources named
 * "Valbeza.Mathcad14.schema.{0}". InitializeDocument reads the main schema stream and attaches
 * this resolver, so schemas and DTDs referenced from it are also loaded from the assembly through
 * SchemaName.
 */
using System;
using System.IO;
using System.Xml;

namespace Valbeza.Serialization
{
    public class Mathcad14Resolver : ValbezaXmlResolver
    {
        public Mathcad14Resolver() : base("Valbeza.Mathcad14.schema.{0}")
        {}

        public Stream MainStream => GetStream("worksheet30.xsd");

        public static void InitializeDocument(XmlDocument xmlMetadata)
        {
            var resolver = new Mathcad14Resolver();
            // The schema references a DTD, so DTD processing must be allowed here.
            var xmlSettings = new XmlReaderSettings { ProhibitDtd = false };
            using (var textReader = XmlReader.Create(resolver.MainStream, xmlSettings))
            {
                // The resolver is set before Add so that references inside the schema resolve
                // while it is added and compiled.
                xmlMetadata.Schemas.XmlResolver = resolver;
                xmlMetadata.Schemas.Add(null, textReader);
                xmlMetadata.Schemas.Compile();
            }

        }

        protected override string SchemaName(Uri absoluteUri)
        {
            var segments = absoluteUri.Segments;
            var schemaName = segments[segments.Length - 1];

            // A URI ending in the segment "EN" is served as the embedded XMLSchema.dtd.
            if ("EN" == schemaName)
            {
                schemaName = "XMLSchema.dtd";
            }

            return schemaName;
        }
    }
}
