/*
 * Shared helpers for reading and writing text-region XAML: namespace setup for XPath queries, a
 * full-document TextRangeExtended, package saving, and a fix-up for older files whose
 * flow-document images refer to package relationships in place of a Source.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using Valbeza.Wpf;
using System.Xml;
using System.IO.Packaging;
using JetBrains.Annotations;

namespace Valbeza.Serialization
{
    public static class TextRegionSerializationHelper
    {
        /// <summary>
        /// Prefix and namespace URI pair, used as [0] and [1] when registering with an
        /// XmlNamespaceManager.
        /// </summary>
        public static readonly string[] VALBEZA_CONTROLS_TEXT_NAMESPACE = new[] { "pct", "clr-namespace:Valbeza.Controls.Text;assembly=Valbeza.Controls.Text" };

        public static readonly string PAGE_GAP_CONTAINER_NODE_NAME = "PageGapContainer";
        private static readonly Version _firstVerToNotPackFlowDocumentImages = new Version(3, 0, 0, 0);

        /// <summary>
        /// Returns the attribute's value and removes the attribute from the node, or returns null
        /// when the node has no attributes or none with that name.
        /// </summary>
        private static string GetAttributeValueAndRemoveIt(XmlNode xmlNode, string name)
        {
            string result;
            if (xmlNode.Attributes != null)
            {
                XmlAttribute attribute = xmlNode.Attributes[name];
                if (attribute != null)
                {
                    result = attribute.Value;
                    xmlNode.Attributes.Remove(attribute);
                }
                else
                    result = null;
            }
            else
                result = null;

            return result;
        }

        /// <summary>
        /// Returns null for a node with no owner document. It registers "p" for the WPF
        /// presentation namespace plus the controls prefix, which XPath queries such as "//p:Image"
        /// rely on.
        /// </summary>
        public static XmlNamespaceManager CreateNamespaceManagerForTextRegions(XmlNode root)
        {
            XmlDocument doc = (root as XmlDocument) ?? root.OwnerDocument;
            if (doc == null)
                return null;
            var namespaceManager = new XmlNamespaceManager(doc.NameTable);
            namespaceManager.AddNamespace("p", @"http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            namespaceManager.AddNamespace(VALBEZA_CONTROLS_TEXT_NAMESPACE[0], VALBEZA_CONTROLS_TEXT_NAMESPACE[1]);
            return namespaceManager;
        }

        /// <summary>
        /// Passing true for preserveTextElements keeps custom text elements in the saved XAML.
        /// </summary>
        public static void SaveTextRangeAsXamlPackage(TextRangeExtended src, Stream stream)
        {
            src.Save(stream, DataFormats.XamlPackage, true);
        }

        public static TextRangeExtended GetTextRangeFromStartToEnd(FlowDocument flowDocument)
        {
            return new TextRangeExtended(flowDocument.ContentStart, flowDocument.ContentEnd);
        }

        /// <summary>
        /// Runs only when the format version is unknown or below 3.0.0.0. Each p:Image loses its
        /// item-idref attribute, the relationship that attribute names is resolved in the file's
        /// package part, and the target is copied to a temporary bitmap whose path becomes the
        /// Source. The leading "//" makes the XPath search the whole owner document, not only the
        /// subtree of flowDocumentXaml.
        /// </summary>
        public static void CopyImagesFromPackageIntoFlowDocument(XmlNode flowDocumentXaml, IDeS11NProvider d11NProvider,
            XmlNamespaceManager nsManager)
        {
            if ((d11NProvider.Helper.FormatVersion == null) || (d11NProvider.Helper.FormatVersion < _firstVerToNotPackFlowDocumentImages))
            {
                string xPath = string.Format("//{0}:{1}", "p", "Image");
                XmlNodeList flowDocImages = SelectNodes(flowDocumentXaml, xPath, nsManager);
                foreach (XmlNode node in flowDocImages)
                {
                    string idRef = GetAttributeValueAndRemoveIt(node, "item-idref");
                    if (DebugTools.DevAssert((!string.IsNullOrEmpty(idRef))).Passed)
                    {
                        PackageRelationship rel = d11NProvider.PackagePart.GetRelationship(idRef);
                        // The pack URI combines the file's absolute path as the package URI with
                        // the relationship target as the part URI.
                        string tempPath = ImageUtils.CopyImageToTempBitmap(PackUriHelper.Create(new Uri(Path.GetFullPath(d11NProvider.FilePath), UriKind.Absolute), rel.TargetUri)).ToString();
                        if (DebugTools.DevAssert((!string.IsNullOrEmpty(tempPath))).Passed)
                            ((XmlElement)node).SetAttribute("Source", tempPath);
                    }
                }
            }
        }

        [NotNull]
        public static XmlNodeList SelectNodes(XmlNode parentNode, string xPath, XmlNamespaceManager namespaceManager)
        {
            return parentNode.SelectNodes(xPath, namespaceManager);
        }
    }
}
