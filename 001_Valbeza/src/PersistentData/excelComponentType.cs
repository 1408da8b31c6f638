namespace Valbeza.PersistentData {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using PersistentDataObjects;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class excelComponentType : mathBoardType, IMC14AnnotationProvider, IRegionCollectionType {
        
        private excelComponentRegionType[] regionsField;
        
        private oleComponentSectionType inputSectionField;
        
        private oleComponentSectionType outputSectionField;
        
        private int resultRefField;
        
        private bool resultRefFieldSpecified;

        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("region", IsNullable=false)]
        public excelComponentRegionType[] regions {
            get {
                return this.regionsField;
            }
            set {
                this.regionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public oleComponentSectionType InputSection {
            get {
                return this.inputSectionField;
            }
            set {
                this.inputSectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public oleComponentSectionType OutputSection {
            get {
                return this.outputSectionField;
            }
            set {
                this.outputSectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int resultRef {
            get {
                return this.resultRefField;
            }
            set {
                this.resultRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resultRefSpecified {
            get {
                return this.resultRefFieldSpecified;
            }
            set {
                this.resultRefFieldSpecified = value;
            }
        }

        #region added properties
        [XmlIgnore]
        public override System.Collections.Generic.IEnumerable<IRegionType> Regions { get { return regions; } set { regions = value.Cast<excelComponentRegionType>().ToArray(); } }

        [XmlIgnore]
        public double HeightAfterConversion { get; set; }

        [XmlIgnore]
        public System.Collections.Generic.IEnumerable<string> MC14ConversionLossAnnotations => MC14ConversionLossAnnotationsLocal;

        [XmlIgnore]
        public System.Collections.Generic.List<string> MC14ConversionLossAnnotationsLocal { get; set; }
        #endregion

    }
}
