#pragma warning disable 1591

namespace Valbeza.PersistentDataObjects {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public partial class presentationMathRenderingMathStyle {
        private string nameField;
        private string fontfamilyField;
        private float fontsizeField;
        private presentationMathRenderingMathStyleFontweight fontweightField;
        private presentationMathRenderingMathStyleFontstyle fontstyleField;
        private string colorField;
        private presentationMathRenderingMathStyleFontstretch fontstretchField;
        private presentationMathRenderingMathStyleVariants variantsField;
        private string underlineField;
        private string overlineField;
        private string strikethroughField;
        private string baselineField;

        /// <remarks/>
        public presentationMathRenderingMathStyle() {
            this.fontfamilyField = "Tahoma";
            this.fontsizeField = 11F;
            this.fontweightField = presentationMathRenderingMathStyleFontweight.Normal;
            this.fontstyleField = presentationMathRenderingMathStyleFontstyle.Normal;
            this.colorField = "#FF000000";
            this.fontstretchField = presentationMathRenderingMathStyleFontstretch.Normal;
            this.variantsField = presentationMathRenderingMathStyleVariants.Normal;
            this.underlineField = "false";
            this.overlineField = "false";
            this.strikethroughField = "false";
            this.baselineField = "false";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("font-family")]
        [System.ComponentModel.DefaultValueAttribute("Tahoma")]
        public string fontfamily {
            get {
                return this.fontfamilyField;
            }
            set {
                this.fontfamilyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("font-size")]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "11")]
        public float fontsize {
            get {
                return this.fontsizeField;
            }
            set {
                this.fontsizeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("font-weight")]
        [System.ComponentModel.DefaultValueAttribute(presentationMathRenderingMathStyleFontweight.Normal)]
        public presentationMathRenderingMathStyleFontweight fontweight {
            get {
                return this.fontweightField;
            }
            set {
                this.fontweightField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("font-style")]
        [System.ComponentModel.DefaultValueAttribute(presentationMathRenderingMathStyleFontstyle.Normal)]
        public presentationMathRenderingMathStyleFontstyle fontstyle {
            get {
                return this.fontstyleField;
            }
            set {
                this.fontstyleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("#FF000000")]
        public string color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("font-stretch")]
        [System.ComponentModel.DefaultValueAttribute(presentationMathRenderingMathStyleFontstretch.Normal)]
        public presentationMathRenderingMathStyleFontstretch fontstretch {
            get {
                return this.fontstretchField;
            }
            set {
                this.fontstretchField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(presentationMathRenderingMathStyleVariants.Normal)]
        public presentationMathRenderingMathStyleVariants variants {
            get {
                return this.variantsField;
            }
            set {
                this.variantsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("false")]
        public string underline {
            get {
                return this.underlineField;
            }
            set {
                this.underlineField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("false")]
        public string overline {
            get {
                return this.overlineField;
            }
            set {
                this.overlineField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("false")]
        public string strikethrough {
            get {
                return this.strikethroughField;
            }
            set {
                this.strikethroughField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("false")]
        public string baseline {
            get {
                return this.baselineField;
            }
            set {
                this.baselineField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public partial class presentationMathRenderingSymbolics {
        private presentationMathRenderingSymbolicsDerivationstepsstyle derivationstepsstyleField;
        private bool showcommentsField;
        private bool evaluateinplaceField;

        /// <remarks/>
        public presentationMathRenderingSymbolics() {
            this.derivationstepsstyleField = presentationMathRenderingSymbolicsDerivationstepsstyle.verticalinsert;
            this.showcommentsField = false;
            this.evaluateinplaceField = false;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("derivation-steps-style")]
        [System.ComponentModel.DefaultValueAttribute(presentationMathRenderingSymbolicsDerivationstepsstyle.verticalinsert)]
        public presentationMathRenderingSymbolicsDerivationstepsstyle derivationstepsstyle {
            get {
                return this.derivationstepsstyleField;
            }
            set {
                this.derivationstepsstyleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("show-comments")]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool showcomments {
            get {
                return this.showcommentsField;
            }
            set {
                this.showcommentsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("evaluate-in-place")]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool evaluateinplace {
            get {
                return this.evaluateinplaceField;
            }
            set {
                this.evaluateinplaceField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public partial class presentationTextRendering {
        private presentationTextRenderingTextStyle[] textStylesField;
        private string proofingLanguageField;

        public presentationTextRendering() {
            this.proofingLanguageField = "en-US";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("textStyle", IsNullable=false)]
        public presentationTextRenderingTextStyle[] textStyles {
            get {
                return this.textStylesField;
            }
            set {
                this.textStylesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="language")]
        [System.ComponentModel.DefaultValueAttribute("en-US")]
        public string ProofingLanguage {
            get {
                return this.proofingLanguageField;
            }
            set {
                this.proofingLanguageField = value;
            }
        }

        public presentationTextRendering(presentationTextRenderingTextStyle[] mathcad1XStyles) : this() {
            this.textStyles = mathcad1XStyles;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public partial class presentationTextRenderingTextStyle {
        private string fontfamilyField;
        private float fontsizeField;
        private presentationMathRenderingMathStyleFontweight fontweightField;
        private presentationMathRenderingMathStyleFontstyle fontstyleField;
        private string colorField;
        private presentationMathRenderingMathStyleFontstretch fontstretchField;
        private presentationMathRenderingMathStyleVariants variantsField;
        private string underlineField;
        private string overlineField;
        private string strikethroughField;
        private string baselineField;
        private string nameField;
        private string styleKeyField;
        private string basedOnKeyField;
        private string backgroundField;
        private string foregroundField;
        private string marginField;
        private string markerStyleField;
        private string textIndentField;
        private string textAlignmentField;

        /// <remarks/>
        public presentationTextRenderingTextStyle() {
            this.fontfamilyField = "Tahoma";
            this.fontsizeField = 11F;
            this.fontweightField = presentationMathRenderingMathStyleFontweight.Normal;
            this.fontstyleField = presentationMathRenderingMathStyleFontstyle.Normal;
            this.colorField = "#FF000000";
            this.fontstretchField = presentationMathRenderingMathStyleFontstretch.Normal;
            this.variantsField = presentationMathRenderingMathStyleVariants.Normal;
            this.underlineField = "false";
            this.overlineField = "false";
            this.strikethroughField = "false";
            this.baselineField = "false";
            this.backgroundField = "Transparent";
            this.foregroundField = "Black";
            this.marginField = "0,0,0,0";
            this.markerStyleField = "None";
            this.textIndentField = "0";
            this.textAlignmentField = "Left";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("font-family")]
        public string fontfamily {
            get {
                return this.fontfamilyField;
            }
            set {
                this.fontfamilyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("font-size")]
        public float fontsize {
            get {
                return this.fontsizeField;
            }
            set {
                this.fontsizeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("font-weight")]
        public presentationMathRenderingMathStyleFontweight fontweight {
            get {
                return this.fontweightField;
            }
            set {
                this.fontweightField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("font-style")]
        public presentationMathRenderingMathStyleFontstyle fontstyle {
            get {
                return this.fontstyleField;
            }
            set {
                this.fontstyleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("font-stretch")]
        [System.ComponentModel.DefaultValueAttribute(presentationMathRenderingMathStyleFontstretch.Normal)]
        public presentationMathRenderingMathStyleFontstretch fontstretch {
            get {
                return this.fontstretchField;
            }
            set {
                this.fontstretchField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(presentationMathRenderingMathStyleVariants.Normal)]
        public presentationMathRenderingMathStyleVariants variants {
            get {
                return this.variantsField;
            }
            set {
                this.variantsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("false")]
        public string underline {
            get {
                return this.underlineField;
            }
            set {
                this.underlineField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("false")]
        public string overline {
            get {
                return this.overlineField;
            }
            set {
                this.overlineField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("false")]
        public string strikethrough {
            get {
                return this.strikethroughField;
            }
            set {
                this.strikethroughField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("false")]
        public string baseline {
            get {
                return this.baselineField;
            }
            set {
                this.baselineField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("style-key")]
        public string styleKey {
            get {
                return this.styleKeyField;
            }
            set {
                this.styleKeyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("based-on-key")]
        public string basedOnKey {
            get {
                return this.basedOnKeyField;
            }
            set {
                this.basedOnKeyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string background {
            get {
                return this.backgroundField;
            }
            set {
                this.backgroundField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string foreground {
            get {
                return this.foregroundField;
            }
            set {
                this.foregroundField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("margin")]
        [System.ComponentModel.DefaultValueAttribute("0,0,0,0")]
        public string margin {
            get {
                return this.marginField;
            }
            set {
                this.marginField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("marker-style")]
        public string markerStyle {
            get {
                return this.markerStyleField;
            }
            set {
                this.markerStyleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("text-indent")]
        public string textIndent {
            get {
                return this.textIndentField;
            }
            set {
                this.textIndentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("text-align")]
        public string textAlignment {
            get {
                return this.textAlignmentField;
            }
            set {
                this.textAlignmentField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public partial class presentationLanguage {
        private string mathField;
        private string uiField;

        public presentationLanguage() {
            this.mathField = "en";
            this.uiField = "en";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="language")]
        [System.ComponentModel.DefaultValueAttribute("en")]
        public string math {
            get {
                return this.mathField;
            }
            set {
                this.mathField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="language")]
        [System.ComponentModel.DefaultValueAttribute("en")]
        public string UI {
            get {
                return this.uiField;
            }
            set {
                this.uiField = value;
            }
        }
    }
}
