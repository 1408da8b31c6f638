using System;

namespace Valbeza.PersistentDataObjects
{
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.selnozo.com/worksheet50", IncludeInSchema = false)]
	public enum ItemChoiceType
	{
		bmp,
		gif,
		ico,
		jpg,
		png,
		tiff,
		unknown,
		wdp,
	}
}
