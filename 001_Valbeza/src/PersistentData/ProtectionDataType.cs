namespace Valbeza.PersistentData {
    using System.Xml.Serialization;
    using System;
    using System.Linq;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class ProtectionDataType {
        
        private byte[] passwordField;
        
        private bool showTimestampField;

        private System.DateTime timestampField;

        private bool timestampFieldSpecified;

        private ProtectionLevelType[] protectionLevelField;
        
        public ProtectionDataType() {
            this.showTimestampField = false;
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ShowTimestamp {
            get {
                return this.showTimestampField;
            }
            set {
                this.showTimestampField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime Timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimestampSpecified {
            get {
                return this.timestampFieldSpecified;
            }
            set {
                this.timestampFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ProtectionLevelType[] ProtectionLevel {
            get {
                return this.protectionLevelField;
            }
            set {
                this.protectionLevelField = value;
            }
        }

        #region Shim properties

        [XmlIgnore]
        public DateTime? TimestampWrapper {
            get { return TimestampSpecified ? Timestamp : (DateTime?)null; }
            set { if(value == null) TimestampSpecified = false; else { Timestamp = DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified); TimestampSpecified = true; } }
        }

        [XmlIgnore]
        public ProtectionLevel ProtectionLevelWrapper
        {
            get
            {
                var settings = new EnumHelper.EnumHelperSettings { IgnoreCase = true, AssertOnParseFailure = true };
                ProtectionLevel res;
                // No level read or set counts as the one default level the setter also stores.
                EnumHelper.TryParse(string.Join(", ", this.ProtectionLevel ?? new ProtectionLevelType[1]), out res, settings);
                return res;
            }
            set
            {
                var settings = new EnumHelper.EnumHelperSettings { IgnoreCase = true, AssertOnParseFailure = true };
                this.ProtectionLevel = EnumHelper.TryConvertFlagsToList<ProtectionLevel, ProtectionLevelType>(value, settings) ?? new ProtectionLevelType[1];
            }
        }

        #endregion
    }
}
