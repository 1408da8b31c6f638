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
    [System.Xml.Serialization.XmlRootAttribute("header", Namespace="http://schemas.selnozo.com/worksheet50", IsNullable=false)]
    public class headerFooterRegions {
        
        private headerFooterRegionType[] regionsField;
        
        private Valbeza.PersistentDataObjects.applicationVersionType convertedfromField;
        
        private bool convertedfromFieldSpecified;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("region", IsNullable=false)]
        public headerFooterRegionType[] regions {
            get {
                return this.regionsField;
            }
            set {
                this.regionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("converted-from")]
        public Valbeza.PersistentDataObjects.applicationVersionType convertedfrom {
            get {
                return this.convertedfromField;
            }
            set {
                this.convertedfromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool convertedfromSpecified {
            get {
                return this.convertedfromFieldSpecified;
            }
            set {
                this.convertedfromFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class headerFooterRegionType : Valbeza.PersistentDataObjects.regionInWhiteboardBase {
        
        private object itemField;
        
        private string[] mc14conversionlossannotationsField;

        [System.Xml.Serialization.XmlElementAttribute("oleObject", typeof(oleObjectRegionType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("chartComponent", typeof(chartComponentType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("excelComponent", typeof(excelComponentType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("fieldText", typeof(fieldType), Order=0)]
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

        [System.Xml.Serialization.XmlArrayAttribute("mc14-conversion-loss-annotations", Order = 1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("annotation", IsNullable = false)]
        public override string[] mc14conversionlossannotations
        {
            get {
                return this.mc14conversionlossannotationsField;
            }
            set {
                this.mc14conversionlossannotationsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class cachedWorksheetType : IRegionCollectionType {
        
        private cachedWorksheetRegionType[] regionsField;
        
        private Valbeza.PersistentDataObjects.calculation calculationField;

        public const string RootNodeName = "cachedWorksheet";


        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("region", IsNullable=false)]
        public cachedWorksheetRegionType[] regions {
            get {
                return this.regionsField;
            }
            set {
                this.regionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.valbeza.com/mathcad/settings/calculation10", Order=1)]
        public Valbeza.PersistentDataObjects.calculation calculation {
            get {
                return this.calculationField;
            }
            set {
                this.calculationField = value;
            }
        }

        //Specifically for serialization purposes only!
        //No functionality should depend on this
        [XmlIgnoreAttribute()]
        public IEnumerable<Valbeza.PersistentDataObjects.IRegionType> Regions
        {
            get
            {
                return this.regions;
            }
            set
            {
                this.regions = value.Cast<cachedWorksheetRegionType>().ToArray();
            }
        }
    }
}
