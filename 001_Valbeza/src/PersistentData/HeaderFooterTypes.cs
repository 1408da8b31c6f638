using System;

namespace Valbeza.PersistentData
{
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50", IncludeInSchema = false)]
	public enum ItemChoiceType1
	{
		dateSaved,
		fileName,
		filePath,
		pageNumber,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50")]
	public enum dateSavedTemplate
	{
		mm_dd_yyyy,
		mm_dd_yy,
		dd_mm_yyyy,
		dd_mm_yy,
		yyyy_mm_dd,
		System_Short,
		System_Long,
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50")]
	public enum pageNumberTemplate
	{
		[System.Xml.Serialization.XmlEnumAttribute("@PageNo")]
		PageNo,
		[System.Xml.Serialization.XmlEnumAttribute("Page_@PageNo")]
		Page_PageNo,
		[System.Xml.Serialization.XmlEnumAttribute("p._@PageNo")]
		p_PageNo,
		[System.Xml.Serialization.XmlEnumAttribute("@PageNo_of_@PagesTotal")]
		PageNo_of_PagesTotal,
		[System.Xml.Serialization.XmlEnumAttribute("Page_@PageNo_of_@PagesTotal")]
		Page_PageNo_of_PagesTotal,
		[System.Xml.Serialization.XmlEnumAttribute("-_@PageNo_-")]
		_PageNo_,
		[System.Xml.Serialization.XmlEnumAttribute("(@PageNo)")]
		PageNo1,
		[System.Xml.Serialization.XmlEnumAttribute("@PageNo_(@PagesTotal)")]
		PageNo_PagesTotal,
	}
}
