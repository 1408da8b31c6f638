using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Valbeza.PersistentDataObjects;
using Valbeza.Xml;

namespace Valbeza.PersistentData
{
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50")]
	public enum ProtectionLevelType
	{
		None,
		Activation,
		Selection,
		DisplayState
	}
}

namespace Valbeza.PersistentDataObjects
{
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50")]
	public enum LhsOfDefinitionVisibility
	{
		Visible,
		Hidden,
		Collapsed
	}
}

namespace Valbeza.PersistentData
{
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50")]
	public enum OleComponentSectionVisibility
	{
		Visible,
		Collapsed
	}

	public interface IRegionCollectionType
	{
		IEnumerable<IRegionType> Regions { get; set; }
	}

	public interface IRegionCollectionSerializer
	{
		string RootNodeName { get; }
		IEnumerable<IRegionType> Regions { get; set; }
	
		XmlElement Serialize(XmlDocument xmlContentDocument, bool useOverrides);
		void Deserialize(XmlElement regionCollectionXml, bool useOverrides);
	}
}

namespace Valbeza.PersistentDataObjects
{
	public interface IHasPreSerialize
	{
		void PreSerialize();
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/SimpleTypes")]
	public enum BackgroundType
	{
		paper,
		white,
		transparent,
		gray,
		undefined
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valbeza.com/mathcad/settings/calculation10")]
	public enum SymbolicEngineType
	{
		mupad,
		axiom,
		unset
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50")]
	public enum applicationVersionType
	{
		Mathcad14
	}

	/// <remarks/>
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valbeza.com/mathcad/settings/calculation10", AnonymousType = true)]
	public enum calculationCalculationBehaviorZerooverzero
	{
		/// <remarks/>
		error,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		Item0,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/math50")]
	public enum baseType
	{
		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("2")]
		Item2,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("8")]
		Item8,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("10")]
		Item10,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("16")]
		Item16,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/math50", AnonymousType = true)]
	public enum imagSymbol
	{
		/// <remarks/>
		i,

		/// <remarks/>
		j,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50")]
	public enum colorSchemeType
	{
		none,
		rainbow,
		grayscale,
		gamma,
		topographical,
		blue,
		red,
		green,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50", AnonymousType = true)]
	public enum plotBaseTypeLegendPosition
	{
		[XmlEnum(Name = "top-left")]
		topleft,
		[XmlEnum(Name = "top-right")]
		topright,
		[XmlEnum(Name = "bottom-left")]
		bottomleft,
		[XmlEnum(Name = "bottom-right")]
		bottomright,
		below,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50", AnonymousType = true)]
	public enum axisBaseTypeAxisLinePosition
	{
		origin,
		top,
		bottom,
		left,
		right,
		ticknumberlock,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50", AnonymousType = true)]
	public enum plotBaseTypeTitlePosition
	{
		top,
		bottom,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50", AnonymousType = true)]
	public enum Plot3DTypeCameraType
	{
		Perspective,
		Orthographic,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/math50")]
	public enum TraceResultTypeEnum
	{
		Vector,
		Parametric,
		Real,
		Range,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/math50")]
	public enum ValuesTypeEnum
	{
		Numeric,
		String,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/math50")]
	public enum VectorsTypeEnum
	{
		Rows,
		Columns,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valbeza.com/mathcad/settings/presentation10", AnonymousType = true)]
	public enum presentationMathRenderingMathStyleFontstretch
	{
		Normal,
		Condensed,
		Expanded,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valbeza.com/mathcad/settings/presentation10", AnonymousType = true)]
	public enum presentationMathRenderingMathStyleFontstyle
	{
		Normal,
		Italic,
		Oblique,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valbeza.com/mathcad/settings/presentation10", AnonymousType = true)]
	public enum presentationMathRenderingMathStyleFontweight
	{
		Normal,
		Bold,
		DemiBold,
		ExtraBlack,
		ExtraBold,
		ExtraLight,
		Heavy,
		Light,
		Medium,
		Regular,
		SemiBold,
		Thin,
		UltraBlack,
		UltraBold,
		UltraLight,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valbeza.com/mathcad/settings/presentation10", AnonymousType = true)]
	public enum presentationMathRenderingMathStyleVariants
	{
		Inferior,
		Normal,
		Ordinal,
		Ruby,
		Subscript,
		Superscript,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valbeza.com/mathcad/settings/presentation10", AnonymousType = true)]
	public enum presentationMathRenderingOperatorsDefinition
	{
		[System.Xml.Serialization.XmlEnumAttribute("colon-equal")]
		colonequal,
		equal,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valbeza.com/mathcad/settings/presentation10", AnonymousType = true)]
	public enum presentationMathRenderingOperatorsDerivative
	{
		derivative,
		@partial,
	}
}
