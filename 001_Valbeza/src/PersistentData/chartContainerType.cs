namespace Valbeza.PersistentData {
    using Valbeza.Serialization;
    using System.ComponentModel;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class chartContainerType : oleBaseContainerType, IOleObjectPersistentData, IOleSizeData {
        
        private IntegerSizeType sizeInPixelsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IntegerSizeType SizeInPixels {
            get {
                return this.sizeInPixelsField;
            }
            set {
                this.sizeInPixelsField = value;
            }
        }

        #region added properties

        public chartContainerType(IOleSizeData sizeData)
            : this()
        {
            DebugTools.DevAssert(!sizeData.AutoResize, null);
            DebugTools.DevAssert(!sizeData.HasFakeOleViewportSize, null);

            this.CopyFrom(sizeData);
        }

        public chartContainerType() { }

        protected override ExternalObjectType ExternalObjectType => ExternalObjectType.Chart;

        public bool AutoResize { get { return false; } }

        System.Windows.Size IOleSizeData.OleViewportSize { get { return GetOleViewportSize(); } }

        [System.Xml.Serialization.XmlIgnore]
        public bool HasFakeOleViewportSize { get { return false; } }
        #endregion
    }
}
