namespace Valbeza.PersistentData {
    using System;
    using System.Xml.Serialization;
    using PersistentDataObjects;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class excelComponentRegionType : regionInWhiteboardBase {

        private object itemField;

        private string[] mc14conversionlossannotationsField;

        [System.Xml.Serialization.XmlElementAttribute("excelTable", typeof(excelContainerType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("math", typeof(mathType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("picture", typeof(pictureType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("spec-table", typeof(worksheetRegionTypeSpectable), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("text", typeof(textType), Order=0)]
        public override object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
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
    }

}
