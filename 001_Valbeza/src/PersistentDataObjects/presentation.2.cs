using System.Xml.Serialization;
namespace Valbeza.PersistentDataObjects {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationMathRenderingOperatorsEquality {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("bold-equal")]
        boldequal,
        
        /// <remarks/>
        equal,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationMathRenderingOperatorsGlobaldefinition {
        
        /// <remarks/>
        equal,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("triple-equal")]
        tripleequal,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationMathRenderingOperatorsLiteralsubscript {
        
        /// <remarks/>
        large,
        
        /// <remarks/>
        small,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationMathRenderingOperatorsLocaldefinition {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("left-arrow")]
        leftarrow,
        
        /// <remarks/>
        equal,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationMathRenderingOperatorsMultiplication {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("auto-select")]
        autoselect,
        
        /// <remarks/>
        dot,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("narrow-dot")]
        narrowdot,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("large-dot")]
        largedot,
        
        /// <remarks/>
        x,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("thin-space")]
        thinspace,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("no-space")]
        nospace,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationMathRenderingOperatorsSymbolicevaluation {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("right-arrow")]
        rightarrow,
        
        /// <remarks/>
        equals,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationMathRenderingSymbolicsDerivationstepsstyle {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vertical-insert")]
        verticalinsert,
        
        /// <remarks/>
        vertical,
        
        /// <remarks/>
        horizontal,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationPageModelGridsize {
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        Fine,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationPageModelMargintype {
        
        /// <remarks/>
        Narrow,
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        Wide,
        
        /// <remarks/>
        Legacy,
        
        /// <remarks/>
        Custom,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationPageModelOrientation {
        
        /// <remarks/>
        Landscape,
        
        /// <remarks/>
        Portrait,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valbeza.com/mathcad/settings/presentation10")]
    public enum presentationPageModelPapercode {
        
        /// <remarks/>
        A3,
        
        /// <remarks/>
        A4,
        
        /// <remarks/>
        A5,
        
        /// <remarks/>
        Letter,
        
        /// <remarks/>
        Legal,
        
        /// <remarks/>
        Ledger,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/extended-properties")]
    public enum propertiesTypeSerializationVersionArchitecture {
        
        /// <remarks/>
        x86,
        
        /// <remarks/>
        x64,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public enum radixType {
        
        /// <remarks/>
        dec,

        /// <remarks/>
        bin,

        /// <remarks/>
        oct,

        /// <remarks/>
        hex,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/worksheet50")]
    public enum resultFormatGeneralTypeImaginaryvalue {
        
        /// <remarks/>
        i,
        
        /// <remarks/>
        j,
        
        /// <remarks/>
        polarRadians,
        
        /// <remarks/>
        polarPiRadians,
        
        /// <remarks/>
        polarDegrees,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public enum scaleType {
        
        /// <remarks/>
        linear,
        
        /// <remarks/>
        logarithmic,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/worksheet50")]
    public enum solveBlockRegionTypeSolveblockcategory {
        
        /// <remarks/>
        constraint,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("guess-value")]
        guessvalue,
        
        /// <remarks/>
        solver,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public enum traceLineStyle {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Solid,
        
        /// <remarks/>
        Dot,
        
        /// <remarks/>
        Dash,
        
        /// <remarks/>
        DashDot,
        
        /// <remarks/>
        DashDotDot,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public enum traceStyleEnumCommonType {
        
        /// <remarks/>
        lines,
        
        /// <remarks/>
        columns,
        
        /// <remarks/>
        effects,
        
        /// <remarks/>
        boxes,
        
        /// <remarks/>
        bars,
        
        /// <remarks/>
        errors,
        
        /// <remarks/>
        stems,
        
        /// <remarks/>
        waterfall,
        
        /// <remarks/>
        surface,
        
        /// <remarks/>
        curve,
        
        /// <remarks/>
        undefined,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public enum traceSymbolType {
        
        /// <remarks/>
        none,
        
        /// <remarks/>
        x,
        
        /// <remarks/>
        plus,
        
        /// <remarks/>
        circle,
        
        /// <remarks/>
        rectangle,
        
        /// <remarks/>
        rhombus,
        
        /// <remarks/>
        point,
        
        /// <remarks/>
        star,
        
        /// <remarks/>
        triangle,
        
        /// <remarks/>
        filledRectangle,
        
        /// <remarks/>
        filledRhombus,
        
        /// <remarks/>
        filledCircle,
        
        /// <remarks/>
        filledTriangle,
        
        /// <remarks/>
        filledStar,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.valbeza.com/mathcad/settings/calculation10")]
    public enum unitSystemType {
        
        /// <remarks/>
        si,
        
        /// <remarks/>
        mks,
        
        /// <remarks/>
        cgs,
        
        /// <remarks/>
        us,
        
        /// <remarks/>
        none,
        
        /// <remarks/>
        custom,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/worksheet50")]
    public enum userValueTypeType {
        
        /// <remarks/>
        date,
        
        /// <remarks/>
        number,
        
        /// <remarks/>
        text,
        
        /// <remarks/>
        yesno,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public enum worksheetMessageIdType {
        
        /// <remarks/>
        NoMessage,
        
        /// <remarks/>
        ScriptableWarning,
    }
}
