/*
 * Checks the XML and package layers that worksheet persistence rests on: a region subclass
 * round-tripped through the shared region serializer, schema validation of a protected area and of
 * the properties part, package parts found again by relationship, and two XmlSerializer round
 * trips. Those last two depend on a default attribute value and on prefixed type names. Documents
 * are validated through SpiritResolver with a schema from SchemasManager, and a validation error
 * throws because no handler is passed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Valbeza.PersistentData;
using Valbeza.PersistentDataObjects;
using Valbeza.IO;
using Valbeza.Serialization;
using Valbeza.Xml;
using Xunit;

namespace Valbeza.Tests
{
    /// <summary>
    /// The region classes reflect textType, whose FlowDocument fields do not load under Mono, so
    /// the region serializers are not run here; what they rest on is.
    /// </summary>
    public class PersistenceTests
    {
        /// <summary>
        /// The default namespace for every test document and for the region types' serialization.
        /// </summary>
        private const string Ws = "http://schemas.selnozo.com/worksheet50";

        /// <summary>
        /// A region whose item may only be math, as the region classes declare theirs; the real
        /// ones also allow text, whose class does not load under Mono.
        /// </summary>
        public class MathOnlyRegion : regionInWhiteboardBase
        {
            /// <summary>
            /// Item is mapped to a single element, so only math is read. The annotations member is
            /// overridden too, with Order set, because XmlSerializer requires that once one member
            /// of a type sets Order, the others set it as well.
            /// </summary>
            [XmlElement("math", typeof(mathType), Order = 0)]
            public override object Item { get; set; }

            [XmlArray("mc14-conversion-loss-annotations", Order = 1)]
            [XmlArrayItem("annotation", IsNullable = false)]
            public override string[] mc14conversionlossannotations { get; set; }
        }

        public class MathOnlyRegions
        {
            /// <summary>
            /// The array is named regions and holds region items, matching the worksheet's
            /// regions/region shape.
            /// </summary>
            [XmlArray(Order = 0)]
            [XmlArrayItem("region", IsNullable = false)]
            public MathOnlyRegion[] regions { get; set; }
        }

        [Fact]
        public void RegionsAreReadAndWrittenBackWithTheirOpaqueContent()
        {
            var source = new XmlDocument();
            source.LoadXml(
                "<worksheet xmlns=\"" + Ws + "\"><regions>" +
                "<region region-id=\"1\" top=\"10\" left=\"20\" tag=\"t\" show-border=\"true\">" +
                "<math resultRef=\"3\"><ml:define xmlns:ml=\"http://schemas.selnozo.com/math50\">x<ml:id>x</ml:id></ml:define></math>" +
                "<mc14-conversion-loss-annotations><annotation>Area</annotation></mc14-conversion-loss-annotations>" +
                "</region></regions></worksheet>");
            // The root name is passed in so that the serializer reads the worksheet element the
            // source document uses.
            var serializer = worksheetRegionType.CreateDefaultSerializer(typeof(MathOnlyRegions), "worksheet");

            var read = (MathOnlyRegions)serializer.Deserialize(new XmlNodeReader(source.DocumentElement));
            var region = read.regions.Single();
            // The location is read from left and top: left 20 gives X and top 10 gives Y.
            Assert.Equal(new System.Windows.Point(20, 10), region.Location);
            // The presence of the annotations element sets mc14conversionloss.
            Assert.True(region.mc14conversionloss);
            var written = new XmlDocument();
            // Writing through XmlNodeWriter produces a DOM that can be compared with the source
            // node for node.
            using (var writer = new XmlNodeWriter(written))
                serializer.Serialize(writer, read);

            var before = (XmlElement)source.GetElementsByTagName("region")[0];
            var after = (XmlElement)written.GetElementsByTagName("region")[0];
            // Equal InnerXml shows that the math content in its foreign namespace and the
            // annotation come back unchanged.
            Assert.Equal(before.InnerXml, after.InnerXml);
            // Attributes are compared as sorted name=value strings, so only their order is allowed
            // to change.
            Assert.Equal(before.Attributes.Cast<XmlAttribute>().Select(a => a.Name + "=" + a.Value).OrderBy(a => a),
                after.Attributes.Cast<XmlAttribute>().Select(a => a.Name + "=" + a.Value).OrderBy(a => a));
        }

        private static XmlDocument Validated(string xml, SchemasManager.SchemaData schema)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            SpiritResolver.InitializeDocument(document, schema);
            // With a null handler, Validate throws XmlSchemaValidationException on the first error
            // instead of reporting it.
            document.Validate(null);
            return document;
        }

        [Fact]
        public void ProtectedAreaIsValidatedAgainstTheWorksheetSchema()
        {
            // The math element holds an element from an unrelated namespace, and the valid case
            // shows that the schema accepts such content inside math.
            var area =
                "<Area xmlns=\"" + Ws + "\" IsCollapsed=\"true\" AreaHeight=\"120\">" +
                "<regions><region region-id=\"1\" top=\"0\" left=\"0\"><math><anything xmlns=\"urn:kept-as-is\" /></math></region></regions>" +
                "<ProtectionData Password=\"AQID\" Timestamp=\"2024-05-06T07:08:09\" ProtectionLevel=\"Activation Selection\" />" +
                "</Area>";

            Validated(area, SchemasManager.Worksheet50);
            // The level is a space-separated list: a word outside the allowed values fails
            // validation, and so does an unexpected element among the regions.
            Assert.Throws<XmlSchemaValidationException>(() => Validated(area.Replace("Activation Selection", "Everything"), SchemasManager.Worksheet50));
            Assert.Throws<XmlSchemaValidationException>(() => Validated(area.Replace("<regions>", "<regions><note />"), SchemasManager.Worksheet50));
        }

        /// <summary>
        /// ApplicationPropertiesXmlSerializable works through the caller's ISerializationHelper,
        /// whose methods name WPF's UIElement, so no implementation of it loads under Mono; the
        /// part it writes is built here as it builds it.
        /// </summary>
        [Fact]
        public void PropertiesPartIsWrittenValidatedAndReadBack()
        {
            // The object is filled as ApplicationPropertiesXmlSerializable fills it, using the
            // worksheet data's current format version, architecture and build.
            var properties = new propertiesType
            {
                application = "App",
                appVersion = new propertiesTypeAppVersion { Value = "1.2.3.4", release = "R1" },
                serializationVersion = new propertiesTypeSerializationVersion { Value = XmlWorksheetData.CurrentFormatVersion.ToString(), architecture = XmlWorksheetData.Architecture, architectureSpecified = true, Culture = "en-US", UiCulture = "en-US" },
                engineVersion = "E9",
                build = XmlWorksheetData.BuildId,
                schemaPropertiesList = new[] { new schemaPropertiesType { name = "Worksheet", version = "5.0" } }
            };
            var text = new StringWriter();
            propertiesType.XmlSerializer.Serialize(text, properties);
            // The serialized text is validated against the application schema before it is read
            // back.
            Validated(text.ToString(), SchemasManager.App);

            var read = (propertiesType)propertiesType.XmlSerializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal("R1", read.appVersion.release);
            // The format version goes out as text and parses back to the same Version.
            Assert.Equal(XmlWorksheetData.CurrentFormatVersion, new Version(read.serializationVersion.Value));
            Assert.Equal(XmlWorksheetData.Architecture, read.serializationVersion.architecture);
            Assert.Equal("Worksheet", read.schemaPropertiesList.Single().name);
            // Prefixing the architecture value with "arm" turns it into a value the schema
            // refuses.
            Assert.Throws<XmlSchemaValidationException>(() => Validated(text.ToString().Replace("architecture=\"", "architecture=\"arm"), SchemasManager.App));
        }

        [Fact]
        public void PackagePartAndRelationshipAreWrittenAndFoundAgain()
        {
            // A fresh temporary file is used for each run and deleted in finally.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            var provider = PackageOperationsProvider.Instance;
            try
            {
                using (var package = provider.GetPackageForWrite(path))
                {
                    var main = provider.AddMainPartToPackage(package);
                    using (var writer = new StreamWriter(main.GetStream(FileMode.Create)))
                        writer.Write("<worksheet xmlns=\"" + Ws + "\" />");
                    // The first call has an empty id and URI, so the factory creates the part, a
                    // relationship of the given type is added, and its id is returned.
                    var id = PackageOperationsProvider.PackPartAndGetId(main, () => new Pair<string, Uri>(), (_, __) => { },
                        () => provider.AddPartToPackage(package, "/parts/protected.xml", PackageOperationsProvider.ProtectedMimeType),
                        PackageOperationsProvider.ProtectedRegionRelationshipUri);
                    // The relationship is removed so that the second call has to add it again from
                    // the stored id and URI.
                    main.DeleteRelationship(id);
                    // This time the pair holds the existing id and part URI, so the part must be
                    // reused; the factory throws if PackPartAndGetId tries to create it.
                    PackageOperationsProvider.PackPartAndGetId(main, () => new Pair<string, Uri>(id, new Uri("/parts/protected.xml", UriKind.Relative)),
                        (_, __) => { }, () => throw new InvalidOperationException("the part exists"), PackageOperationsProvider.ProtectedRegionRelationshipUri);
                }

                using (var package = provider.GetPackageForRead(path))
                {
                    var main = provider.GetMainPartFromPackage(package);
                    // The part is found from the main part by relationship type, which works only
                    // if the second call restored the relationship.
                    var part = provider.GetSinglePartByRelationshipType(main, PackageOperationsProvider.ProtectedRegionRelationshipUri);
                    Assert.Equal("/parts/protected.xml", part.Uri.OriginalString);
                    // Exactly one part of the protected content type shows that the second call
                    // made no duplicate.
                    Assert.Equal(1, provider.CountPartsByContentType(package, PackageOperationsProvider.ProtectedMimeType));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TextStyleWithTheDefaultMarginReadsItBack()
        {
            var serializer = new XmlSerializer(typeof(presentationTextRendering));
            var text = new StringWriter();
            // The margin uses the value the test treats as the default, and the round trip checks
            // that it is neither dropped nor replaced on the way out or back in.
            serializer.Serialize(text, new presentationTextRendering(new[] { new presentationTextRenderingTextStyle { margin = "0,0,0,0" } }));

            var read = (presentationTextRendering)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal("0,0,0,0", read.textStyles.Single().margin);
        }

        public class FieldLike
        {
            /// <summary>
            /// An object-typed property makes XmlSerializer write the string with an xsi:type
            /// attribute whose value carries a namespace prefix.
            /// </summary>
            public object fileName { get; set; }
        }

        [Fact]
        public void NodeWriterWritesPrefixedTypeNamesThatReadBack()
        {
            var document = new XmlDocument();
            var serializer = new XmlSerializer(typeof(FieldLike));
            using (var writer = new XmlNodeWriter(document))
                serializer.Serialize(writer, new FieldLike { fileName = "name" });

            // Deserializing from the DOM the writer built yields a string only if the prefix in
            // the type name was written together with its namespace declaration.
            using (var reader = new XmlNodeReader(document.DocumentElement))
                Assert.Equal("name", ((FieldLike)serializer.Deserialize(reader)).fileName);
        }
    }
}
