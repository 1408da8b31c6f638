namespace Valbeza.PersistentData
{
    using System.Xml.Serialization;

    /// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
	public class cachedWorksheetRegionType : Valbeza.PersistentDataObjects.regionInWhiteboardBase {
		
		private object itemField;
		
		private string[] mc14conversionlossannotationsField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Area", typeof(AreaType), Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("ProtectedItem", typeof(ProtectedItemType), Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("chartComponent", typeof(chartComponentType), Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("excelComponent", typeof(excelComponentType), Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("math", typeof(Valbeza.PersistentDataObjects.mathType), Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("reference", typeof(Valbeza.PersistentDataObjects.includeWorksheetType), Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("solveblock", typeof(Valbeza.PersistentDataObjects.solveBlockType), Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("spec-table", typeof(worksheetRegionTypeSpectable), Order=0)]
		[System.Xml.Serialization.XmlElementAttribute("text", typeof(Valbeza.PersistentDataObjects.textType), Order=0)]
		public override object Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}
		
		/// <remarks/>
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

		public static readonly System.Type[] SupportedTypes = new System.Type[]
		{
			typeof(AreaType),
			typeof(chartComponentType),
			typeof(excelComponentType),
			typeof(Valbeza.PersistentDataObjects.mathType),
			typeof(Valbeza.PersistentDataObjects.includeWorksheetType),
			typeof(Valbeza.PersistentDataObjects.solveBlockType),
			typeof(worksheetRegionTypeSpectable),
			typeof(Valbeza.PersistentDataObjects.textType),
		};

		/// <remarks/>
		[System.Xml.Serialization.XmlRootAttribute("headers", Namespace="http://schemas.selnozo.com/worksheet50", IsNullable=false)]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
		[System.SerializableAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/worksheet50")]
		public class headersContainer {
			
			private headerFooterRegions headerField;
			
			private headerFooterRegions firstPageHeaderField;
			
			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute("header", Order=0)]
			public headerFooterRegions header {
				get {
					return this.headerField;
				}
				set {
					this.headerField = value;
				}
			}
			
			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute("first-page-header", Order=1)]
			public headerFooterRegions firstPageHeader {
				get {
					return this.firstPageHeaderField;
				}
				set {
					this.firstPageHeaderField = value;
				}
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlRootAttribute("footers", Namespace="http://schemas.selnozo.com/worksheet50", IsNullable=false)]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
		[System.SerializableAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.selnozo.com/worksheet50")]
		public class footersContainer {
			
			private headerFooterRegions footerField;
			
			private headerFooterRegions firstPageFooterField;
			
			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute("footer", Order=0)]
			public headerFooterRegions footer {
				get {
					return this.footerField;
				}
				set {
					this.footerField = value;
				}
			}
			
			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute("first-page-footer", Order=1)]
			public headerFooterRegions firstPageFooter {
				get {
					return this.firstPageFooterField;
				}
				set {
					this.firstPageFooterField = value;
				}
			}
		}
	}
}
