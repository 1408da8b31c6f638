namespace Valbeza.PersistentDataObjects
{
	using System.Xml.Serialization;

	/// <summary>
	/// <para>XSD Generator</para>
	/// <remarks/>
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/extended-properties")]
	[System.Xml.Serialization.XmlRootAttribute("properties", Namespace="http://schemas.selnozo.com/extended-properties", IsNullable=false)]
	public class propertiesType {
		
		private string applicationField = "MathcadPrime";
		
		private propertiesTypeAppVersion appVersionField;
		
		private propertiesTypeSerializationVersion serializationVersionField;
		
		private string engineVersionField;
		
		private string buildField;
		
		private schemaPropertiesType[] schemaPropertiesListField;
		
		private propertiesTypeNewData newDataField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		[System.ComponentModel.DefaultValueAttribute("MathcadPrime")]
		public string application {
			get {
				return this.applicationField;
			}
			set {
				this.applicationField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public propertiesTypeAppVersion appVersion {
			get {
				return this.appVersionField;
			}
			set {
				this.appVersionField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public propertiesTypeSerializationVersion serializationVersion {
			get {
				return this.serializationVersionField;
			}
			set {
				this.serializationVersionField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public string engineVersion {
			get {
				return this.engineVersionField;
			}
			set {
				this.engineVersionField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public string build {
			get {
				return this.buildField;
			}
			set {
				this.buildField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("schemaProperties", IsNullable=false)]
		[System.Xml.Serialization.XmlArrayAttribute(Order=5)]
		public schemaPropertiesType[] schemaPropertiesList {
			get {
				return this.schemaPropertiesListField;
			}
			set {
				this.schemaPropertiesListField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Order=6)]
		public propertiesTypeNewData NewData {
			get {
				return this.newDataField;
			}
			set {
				this.newDataField = value;
			}
		}
		
		/// <summary>
		///     Instance provider for <see cref="propertiesType" />
		/// </summary>
		public static XmlSerializer XmlSerializer
		{
			get
			{
				if (_xmlSerializer == null)
				{
					using (new Xml.XmlSerializerCreationWrapper())
					{
						_xmlSerializer = new XmlSerializer(_typeOfThis);
					}
				}

				return _xmlSerializer;
			}
		}
		private static XmlSerializer _xmlSerializer;
		private static readonly System.Type _typeOfThis = typeof(propertiesType);
	}

	/// <summary>
	/// <para>XSD Generator</para>
	/// <remarks/>
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/extended-properties")]
	public class propertiesTypeAppVersion {
		
		private string releaseField;
		
		private string valueField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string release {
			get {
				return this.releaseField;
			}
			set {
				this.releaseField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}

	/// <summary>
	/// <para>XSD Generator</para>
	/// <remarks/>
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/extended-properties")]
	public class schemaPropertiesType {
		
		private string nameField;
		
		private string versionField;
		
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
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string version {
			get {
				return this.versionField;
			}
			set {
				this.versionField = value;
			}
		}
	}

	/// <summary>
	/// <para>XSD Generator</para>
	/// <remarks/>
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/extended-properties")]
	public class propertiesTypeSerializationVersion {
		
		private propertiesTypeSerializationVersionArchitecture architectureField;
		
		private bool architectureFieldSpecified;
		
		private string cultureField;
		
		private string uiCultureField;
		
		private string valueField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public propertiesTypeSerializationVersionArchitecture architecture {
			get {
				return this.architectureField;
			}
			set {
				this.architectureField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool architectureSpecified {
			get {
				return this.architectureFieldSpecified;
			}
			set {
				this.architectureFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Culture {
			get {
				return this.cultureField;
			}
			set {
				this.cultureField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string UiCulture {
			get {
				return this.uiCultureField;
			}
			set {
				this.uiCultureField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}

	/// <summary>
	/// <para>XSD Generator</para>
	/// <remarks/>
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/extended-properties")]
	public class propertiesTypeNewData {
		
		private System.Xml.XmlElement[] anyField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}
}
