using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections;
using System.Xml.Schema;
using System.ComponentModel;
using System.CodeDom.Compiler;

namespace Valbeza.PersistentData
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class IntegerSizeType {
        
        private int widthField;
        
        private int heightField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class chartComponentType : mathBoardType, IRegionCollectionType {
        
        private chartComponentRegionType[] regionsField;
        
        private oleComponentSectionType inputSectionField;
        
        private int resultRefField;
        
        private bool resultRefFieldSpecified;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("region", IsNullable=false)]
        public chartComponentRegionType[] regions {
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

        //Specifically for serialization purposes only!
        //No functionality should depend on this
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override IEnumerable<Valbeza.PersistentDataObjects.IRegionType> Regions
        {
            get
            {
                return this.regions;
            }
            set
            {
                this.regions = value.Cast<chartComponentRegionType>().ToArray();
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class chartComponentRegionType : Valbeza.PersistentDataObjects.regionInWhiteboardBase {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("chartOleObject", typeof(chartContainerType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("math", typeof(Valbeza.PersistentDataObjects.mathType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("picture", typeof(Valbeza.PersistentDataObjects.pictureType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("spec-table", typeof(worksheetRegionTypeSpectable), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("text", typeof(Valbeza.PersistentDataObjects.textType), Order=0)]
        public override object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    
        //Needed because schema compiler doesn't support same item name in extended type. Don't depend on this functionality.
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override string[] mc14conversionlossannotations { get; set; }
    }
}
