#pragma warning disable 1591

namespace Valbeza.PersistentDataObjects {
    using System;
    using System.Xml;
    using System.Linq;
    using Valbeza.Serialization;
    using Valbeza.Xml;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public partial class solveBlockRegionType : regionInWhiteboardBase {
        
        private object itemField;

        private string[] mc14conversionlossannotationsField;

        private solveBlockRegionTypeSolveblockcategory solveblockcategoryField;

        private bool solveblockcategoryFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("oleObject", typeof(Valbeza.PersistentData.oleObjectRegionType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("math", typeof(mathType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("picture", typeof(pictureType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("plot", typeof(plotType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("reference", typeof(includeWorksheetType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("spec-table", typeof(Valbeza.PersistentData.worksheetRegionTypeSpectable), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("text", typeof(textType), Order=0)]
        public override object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("mc14-conversion-loss-annotations", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("annotation", IsNullable=false)]
        public override string[] mc14conversionlossannotations {
            get {
                return this.mc14conversionlossannotationsField;
            }
            set {
                this.mc14conversionlossannotationsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("solve-block-category")]
        public solveBlockRegionTypeSolveblockcategory solveblockcategory {
            get {
                return this.solveblockcategoryField;
            }
            set {
                this.solveblockcategoryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool solveblockcategorySpecified {
            get {
                return this.solveblockcategoryFieldSpecified;
            }
            set {
                this.solveblockcategoryFieldSpecified = value;
            }
        }


        public static readonly Type[] SupportedTypes = new Type[] {typeof (Valbeza.PersistentData.oleObjectRegionType), typeof (mathType), typeof (pictureType), typeof (plotType), typeof (includeWorksheetType), typeof (Valbeza.PersistentData.worksheetRegionTypeSpectable), typeof (textType)};

        public solveBlockRegionType()
        {}


        public solveBlockRegionType(worksheetRegionType regionType)
        {
            Item = regionType.Item;

            var regionCollection = Item as Valbeza.PersistentData.IRegionCollectionType;
            if (regionCollection?.Regions != null)
            {
                // Re-parent the inner regions: they take the provider of the region converted
                foreach (var nestedRegion in regionCollection.Regions)
                    nestedRegion.S11NProvider = regionType.S11NProvider;
            }

            convertedfrom            = regionType.convertedfrom;
            convertedfromSpecified   = regionType.convertedfromSpecified;
            mc14conversionlossannotations = regionType.mc14conversionlossannotations;
            height                   = regionType.height;
            heightSpecified          = regionType.heightSpecified;
            width                    = regionType.width;
            widthSpecified           = regionType.widthSpecified;
            actualHeight             = regionType.actualHeight;
            actualHeightSpecified    = regionType.actualHeightSpecified;
            actualWidth              = regionType.actualWidth;
            actualWidthSpecified     = regionType.actualWidthSpecified;

            if (regionType.Tag.IsNotEmpty())
                Tag = regionType.Tag;

            ShowBorder               = regionType.ShowBorder;
         }

    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public partial class solveBlockType : Valbeza.PersistentData.mathBoardType, PersistentData.IRegionCollectionType
    {
        private solveBlockRegionType[] regionsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("region", IsNullable=false)]
        public solveBlockRegionType[] regions {
            get {
                return this.regionsField;
            }
            set {
                this.regionsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override System.Collections.Generic.IEnumerable<IRegionType> Regions
        {
            get { return regions; }
            set { regions = value.Cast<solveBlockRegionType>().ToArray(); }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public partial class textEmbeddedRegionType : regionInTextBase {
        
        private mathType mathField;

        private string[] mc14conversionlossannotationsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public mathType math {
            get {
                return this.mathField;
            }
            set {
                this.mathField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("mc14-conversion-loss-annotations", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("annotation", IsNullable=false)]
        public override string[] mc14conversionlossannotations {
            get {
                return this.mc14conversionlossannotationsField;
            }
            set {
                this.mc14conversionlossannotationsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override object Item {
            get { return math; }
            set { math = (mathType)value; }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public partial class textType : Valbeza.PersistentData.RegionCollectionPreSerializer, IMC14AnnotationProvider, IS11NConsumer, IHasS11NProvider, IDeS11NConsumer, Valbeza.PersistentData.IRegionCollectionType, IHasPreSerialize, Valbeza.Core.ITextFormatCreation
    {
        private System.Xml.XmlElement anyField;

        private textEmbeddedRegionType[] regionsField;

        private bool istextblockField;

        private string itemidrefField;

        // used only for serialization
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0, Namespace="http://schemas.microsoft.com/winfx/2006/xaml/presentation")]
        public System.Xml.XmlElement Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("region", IsNullable=false)]
        public textEmbeddedRegionType[] regions {
            get {
                return this.regionsField;
            }
            set {
                this.regionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("is-text-block")]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool istextblock {
            get {
                return this.istextblockField;
            }
            set {
                this.istextblockField = value;
            }
        }


        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("item-idref")]
        public string itemidref {
            get {
                return this.itemidrefField;
            }
            set {
                this.itemidrefField = value;
            }
        }

        public textType()
        {
            istextblock = false;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IS11NProvider S11NProvider
        {
            get { return _s11NProvider; }
            set
            {
                if (_s11NProvider != value)
                {
                    _s11NProvider = value;

                    // Propagate to child regions
                    IEnumeratorExtension.Each(Regions.EmptyIfNull(),
                        region => region.S11NProvider = value);

                    SetXaml();
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int VisualNumberOfLines { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.List<string> FontNames { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Windows.Documents.FlowDocument Document
        {
            get { return _document; }
            set { SetDocument(value); }
        }


        private void SetDocument(System.Windows.Documents.FlowDocument document)
        {
            DebugTools.DevAssert(_document == null && document != null);
            _document = document;
            if (_saveInline)
            {
                DocumentWithTextFormat = document;
            }
            else
            {
                // In memory-optimized form, the document doesn't contain the extended text format (it is stored in the styles table).
                // So, create a document with text format, and copy into it.
                DocumentWithTextFormat = new System.Windows.Documents.FlowDocument();
                DocumentWithTextFormat.Language = Document.Language;
                Valbeza.Core.TextFormat.CopyTextFormat(Document, DocumentWithTextFormat);
            }

            SetXaml();
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Windows.Documents.FlowDocument DocumentWithTextFormat { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaveInline
        {
            get
            {
                return _saveInline;
            }
            set
            {
                if (value == _saveInline) return;
                if (Document != null)
                {
                    DebugTools.DevAssert(false); // too late
                    return;
                }
                _saveInline = value;
            }
        }

        private void SerializeFlowDocument(IS11NProvider s11NProvider, string regionId)
        {
            itemidref = _saveInline ? null : s11NProvider.PackFlowDocument(this.Document, regionId);
            Any = CreateXamlFromFlowDocument(DocumentWithTextFormat);
        }

        private static System.Xml.XmlElement CreateXamlFromFlowDocument(System.Windows.Documents.FlowDocument flowDocument)
        {
            var doc = new System.Xml.XmlDocument();
            using (var stream = new MindTouch.IO.ChunkedMemoryStream())
            {
                using (var writer = XmlHelper.CreateStreamWriterForXamlCopy(stream, leaveOpen : true))
                {
                    System.Windows.Markup.XamlWriter.Save(flowDocument, writer);
                    writer.Flush();
                }

                stream.Position = 0;
                doc.Load(stream);
            }

            var element = doc.DocumentElement;
            if (element != null)
                doc.RemoveChild(element);
            return element;
        }

        private void SetXaml()
        {
            if (Document != null && this.S11NProvider != null)
                SerializeFlowDocument(this.S11NProvider, null);
            else
                Any = null;
        }

        public void AddAnnotation(MC14ConversionAnnotationType annotation)
        {
            ((IMC14AnnotationProvider)this).AddMC14ConversionLossAnnotations(annotation);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.IEnumerable<string> MC14ConversionLossAnnotations
        {
            get { return MC14ConversionLossAnnotationsLocal; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.List<string> MC14ConversionLossAnnotationsLocal { get; set; }

        public void AddFontName(string name)
        {
            if (FontNames == null)
                FontNames = new System.Collections.Generic.List<string> {name};
            else if (!FontNames.Contains(name))
                FontNames.Add(name);
        }

        /// <summary> In .pmc worksheets up to SaveFormatVersion 1.0.1.12, text regions are loaded from XML that contains a lot
        /// of redundant page gap containers around each page width container.
        /// For example: (((container_0_x(container_0(content(container_1_x(container_1(content(paragraph))))))))) .
        /// In such documents, we get names collision on application of Copy Images From Package routine,
        /// so the redundant containers are removed before loading.
        /// </summary>
        private System.Windows.Documents.FlowDocument LoadFlowDocumentFromInnerXml()
        {
            var innerXmlNode = Any;

            var nsManager = TextRegionSerializationHelper.CreateNamespaceManagerForTextRegions(innerXmlNode);
            RemovePageGapContainers(innerXmlNode, nsManager);
            TextRegionSerializationHelper.CopyImagesFromPackageIntoFlowDocument(innerXmlNode, _deS11NProvider, nsManager);

            object flowDocumentXaml;
            using (var reader = new System.Xml.XmlNodeReader(innerXmlNode))
                flowDocumentXaml = System.Windows.Markup.XamlReader.Load(reader);

            return flowDocumentXaml as System.Windows.Documents.FlowDocument;
        }

        /// <summary> Remove page gap containers from loaded XML.
        /// Applies only to documents without a format version or saved with format version 1.0.1.12 or earlier.
        /// </summary>
        private void RemovePageGapContainers(System.Xml.XmlNode xmlNode,
            System.Xml.XmlNamespaceManager nsManager)
        {
            if (_deS11NProvider.Helper.FormatVersion == null
                || _deS11NProvider.Helper.FormatVersion <= _lastVerToContainPageGaps)
            {
                var xpath = string.Format("//{0}:{1}",
                    TextRegionSerializationHelper.VALBEZA_CONTROLS_TEXT_NAMESPACE[0],
                    TextRegionSerializationHelper.PAGE_GAP_CONTAINER_NODE_NAME);

                foreach (XmlNode xmlNodeToRemove in TextRegionSerializationHelper.SelectNodes(xmlNode, xpath, nsManager))
                {
                    var parent = xmlNodeToRemove.ParentNode;
                    DebugTools.DevAssert(parent != null);
                    parent.RemoveChild(xmlNodeToRemove);
                }
            }
        }

        static readonly Version _lastVerToContainPageGaps = new Version(1, 0, 1, 12);

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IDeS11NProvider DeS11NProvider
        {
            get { return _deS11NProvider; }
            set
            {
                if (_deS11NProvider != value)
                {
                    _deS11NProvider = value;
                    if (DebugTools.DevAssert(Any != null || itemidref != null).Passed)
                    {
                        if (Any != null)
                            _document = LoadFlowDocumentFromInnerXml();
                        if (itemidref != null)
                            _deS11NProvider.UnpackFlowDocument(ref _document, itemidref);
                    }
                }
            }
        }

        private IS11NProvider _s11NProvider;
        private System.Windows.Documents.FlowDocument _document;
        private IDeS11NProvider _deS11NProvider;
        private bool _saveInline;

        #region ITextFormatCreation Members

        public void ApplyTextFormatPropertyValueToControl(System.Windows.DependencyProperty property, object value, System.Windows.Documents.Block block = null)
        {
            Valbeza.Core.TextFormat.SetTextFormat(property, value, DocumentWithTextFormat);
        }
        #endregion

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override System.Collections.Generic.IEnumerable<IRegionType> Regions
        {
            get { return regions; }
            set { regions = value != null ? value.Cast<textEmbeddedRegionType>().ToArray() : null; }
        }

        public static System.Windows.Documents.TextPointer GetPositionAtOffset(System.Windows.Documents.FlowDocument document, int offset)
        {
            return document.ContentStart.GetPositionAtOffset(offset);
        }

        public static int GetOffsetToPosition(System.Windows.Documents.FlowDocument document, System.Windows.Documents.TextPointer position)
        {
            return document.ContentStart.GetOffsetToPosition(position);
        }
    }
    
}
