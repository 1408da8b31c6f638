namespace Valbeza.PersistentData {
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System;
    using System.Linq;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class AreaType : mathBoardType, IRegionCollectionType, Valbeza.PersistentData.IAreaType, IProtectableDataType {
        
        private Valbeza.PersistentDataObjects.worksheetRegionType[] regionsField;
        
        private ProtectionDataType protectionDataField;
        
        private bool isCollapsedField;
        
        private bool isBorderVisibleField;
        
        private double areaHeightField;

        public const string XmlRootElementName = "Area";
        
        public AreaType() {
            this.isCollapsedField = false;
            this.isBorderVisibleField = true;
            this.areaHeightField = 0D;
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("region", IsNullable=false)]
        public Valbeza.PersistentDataObjects.worksheetRegionType[] regions {
            get {
                return this.regionsField;
            }
            set {
                this.regionsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ProtectionDataType ProtectionData {
            get {
                return this.protectionDataField;
            }
            set {
                this.protectionDataField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsCollapsed {
            get {
                return this.isCollapsedField;
            }
            set {
                this.isCollapsedField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool IsBorderVisible {
            get {
                return this.isBorderVisibleField;
            }
            set {
                this.isBorderVisibleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0D)]
        public double AreaHeight {
            get {
                return this.areaHeightField;
            }
            set {
                this.areaHeightField = value;
            }
        }

        public static readonly Type TypeOfThis = typeof(AreaType);

        [XmlIgnore]
        public bool Protect => ProtectionDataWrapper != null && ProtectionDataWrapper.HasPassword;

        [XmlIgnore]
        string IProtectableDataType.XmlRootElementName => XmlRootElementName;

        #region XmlSerializer

        public XmlSerializer GetXmlSerializer(bool useOverrides)
        {
            return GetXmlSerializerStatic(useOverrides);
        }

        static XmlSerializer _xmlSerializerDefault;
        static XmlSerializer _xmlSerializerWithOverrides;
        private static XmlSerializer GetXmlSerializerStatic(bool useOverrides)
        {
            if (useOverrides)
                return _xmlSerializerWithOverrides ?? (_xmlSerializerWithOverrides = PersistentDataObjects.worksheetRegionType.CreateSerializerWithOverrides(TypeOfThis, XmlRootElementName));
            else
                return _xmlSerializerDefault ?? (_xmlSerializerDefault = PersistentDataObjects.worksheetRegionType.CreateDefaultSerializer(TypeOfThis, XmlRootElementName));
        }

        #endregion

        #region Shim properties

        [XmlIgnore]
        public override System.Collections.Generic.IEnumerable<PersistentDataObjects.IRegionType> Regions { get { return regions; } set { regions = value.Cast<Valbeza.PersistentDataObjects.worksheetRegionType>().ToArray(); } }

        [XmlIgnore]
        public ProtectionData ProtectionDataWrapper
        {
            get { return ProtectionData == null ? null : new ProtectionData(ProtectionData); }
            set { ProtectionData = (value == null ? null : value.GetProtectionPersistentData()); }
        }

        #endregion
    }
}
