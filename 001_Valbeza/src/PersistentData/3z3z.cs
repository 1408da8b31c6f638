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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/worksheet50")]
    public class worksheetRegionTypeSpectable : Valbeza.PersistentDataObjects.IMC14AnnotationProvider, Valbeza.PersistentDataObjects.ICalculationHideable
    {
        
        private Valbeza.PersistentDataObjects.mathType[] mathField;
        
        private bool disablecalcField;

        [XmlIgnoreAttribute()]
        public IEnumerable<string> MC14ConversionLossAnnotations { get { return this.MC14ConversionLossAnnotationsLocal; } }

        [XmlIgnoreAttribute()]
        public System.Collections.Generic.List<string> MC14ConversionLossAnnotationsLocal { get; set; }

        public worksheetRegionTypeSpectable()
        {
            this.disablecalcField = false;
        }

        [System.Xml.Serialization.XmlElementAttribute("math", Order=0)]
        public Valbeza.PersistentDataObjects.mathType[] math {
            get {
                return this.mathField;
            }
            set {
                this.mathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("disable-calc")]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool disablecalc {
            get {
                return this.disablecalcField;
            }
            set {
                this.disablecalcField = value;
            }
        }

        public bool IsCalculationDisabled => this.disablecalc;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class fieldType {
        
        private object textField;
        
        private object itemField;
        
        private ItemChoiceType1 itemElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute("text", typeof(Valbeza.PersistentDataObjects.textType), Order=0)]
        public object text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dateSaved", typeof(fieldTypeDateSaved), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("fileName", typeof(object), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("filePath", typeof(object), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("pageNumber", typeof(fieldTypePageNumber), Order=1)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/worksheet50")]
    public class fieldTypeDateSaved {
        
        private dateSavedTemplate templateField;
        
        private bool templateFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public dateSavedTemplate template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool templateSpecified {
            get {
                return this.templateFieldSpecified;
            }
            set {
                this.templateFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/worksheet50")]
    public class fieldTypePageNumber {
        
        private pageNumberTemplate templateField;
        
        private bool templateFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public pageNumberTemplate template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool templateSpecified {
            get {
                return this.templateFieldSpecified;
            }
            set {
                this.templateFieldSpecified = value;
            }
        }

        private static System.Collections.Generic.Dictionary<string, string> _enumSerializationValues;
        private static System.Collections.Generic.Dictionary<string, string> GetEnumSerializationValues(Type enumType)
        {
            System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
            // Get all the members.
            System.Reflection.FieldInfo[] fields = enumType.GetFields();
            // Loop through each member
            foreach (System.Reflection.FieldInfo field in fields)
            {
                object[] attrs = field.GetCustomAttributes(typeof(System.Xml.Serialization.XmlEnumAttribute), false);
                string value = null;
                if (attrs.Length > 0)
                    value = ((System.Xml.Serialization.XmlEnumAttribute)attrs[0]).Name;
                // If the member has the XmlEnumAttribute then evaluate
                if (value != null)
                    result.Add(field.Name, value);
                else
                    result.Add(field.Name, field.Name);
            }
            return result;
        }
        public static System.Collections.Generic.Dictionary<string, string> EnumSerializationValues
        {
            get
            {
                if(_enumSerializationValues == null)
                {
                    _enumSerializationValues = GetEnumSerializationValues(typeof(pageNumberTemplate));
                }
                return _enumSerializationValues;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/worksheet50")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.selnozo.com/worksheet50", IsNullable=false)]
    public class worksheet : IRegionCollectionType
    {
        
        private Valbeza.PersistentDataObjects.worksheetRegionType[] regionsField;
        
        private Valbeza.PersistentDataObjects.applicationVersionType convertedfromField;
        
        private bool convertedfromFieldSpecified;
        
        private Valbeza.PersistentDataObjects.worksheetMessageIdType msgIdField;

        public const string RootNodeName = "worksheet";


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
        
        [System.Xml.Serialization.XmlAttributeAttribute("converted-from")]
        public Valbeza.PersistentDataObjects.applicationVersionType convertedfrom {
            get {
                return this.convertedfromField;
            }
            set {
                this.convertedfromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("msg-id")]
        public Valbeza.PersistentDataObjects.worksheetMessageIdType msgId {
            get {
                return this.msgIdField;
            }
            set {
                this.msgIdField = value;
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
                this.regions = value.Cast<Valbeza.PersistentDataObjects.worksheetRegionType>().ToArray();
            }
        }

        public bool WorksheetConvertedFromMC14
        {
            get
            {
                return this.convertedfromFieldSpecified && this.convertedfrom == Valbeza.PersistentDataObjects.applicationVersionType.Mathcad14;
            }
        }

        public Valbeza.PersistentDataObjects.worksheetMessageIdType MsgId => this.msgId;
    }
}
