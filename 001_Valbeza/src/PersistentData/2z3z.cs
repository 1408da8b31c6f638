using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.CodeDom.Compiler;
using Valbeza.Serialization;
using Valbeza.Xml;

namespace Valbeza.PersistentData
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(chartComponentType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(excelComponentType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Valbeza.PersistentDataObjects.solveBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AreaType))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public abstract class mathBoardType : RegionCollectionPreSerializer, Valbeza.PersistentDataObjects.IHasPreSerialize, Valbeza.PersistentDataObjects.ICalculationHideable 
    {
        
        private bool disablecalcField;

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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCalculationDisabled
        {
            get
            {
                return this.disablecalc;
            }
            set
            {
                this.disablecalc = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.selnozo.com/worksheet50")]
    public class ProtectedItemType : Valbeza.Serialization.IS11NConsumer, Valbeza.Serialization.IHasS11NProvider, Valbeza.Serialization.IDeS11NConsumer {
        
        private string dataidrefField;
        
        private string itemtypeField;
        
        private IProtectableDataType _dataToProtect;
        
        [System.Xml.Serialization.XmlAttributeAttribute("item-type")]
        public string itemtype {
            get {
                return this.itemtypeField;
            }
            set {
                this.itemtypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IProtectableDataType DataToProtect 
        {
            get
            {
                if(this._dataToProtect == null)
                {
                    IDeS11NProvider deS11NProvider = this.DeS11NProvider;
                    Func<SchemasManager.SchemaData, bool> nameComparer = data => { return data.SchemaName == SchemasManager.Worksheet50; };
                    SchemasManager.SchemaData schemaData = SchemasManager.GetSchemaData(nameComparer);

                    using (Stream protectedStream = deS11NProvider.UnpackProtectedPart(dataidref))
                    {
                        XmlReader xmlReader = XmlReader.Create(protectedStream, new XmlReaderSettings
                        {
                            ConformanceLevel = System.Xml.ConformanceLevel.Fragment,
                            ValidationType = ValidationType.Schema,
                            Schemas = schemaData.CompiledSchemaSet
                        });
                        XmlSerializer serializer = ProtectableTypesRegistry.GetXmlSerializer(itemtype, deS11NProvider.UseOverrides);
                        //Read root element of the stream and create a new object based on its tag name
                        this._dataToProtect = (IProtectableDataType)serializer.Deserialize(xmlReader);
                    }
                }
                return this._dataToProtect; 
            }
            set { this._dataToProtect = value; }
        }

        //Don't want these serialized
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IS11NProvider S11NProvider { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IDeS11NProvider DeS11NProvider { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("data-idref")]
        public string dataidref
        {
            get
            {
                if (this.dataidrefField == null)
                {
                    IS11NProvider s11NProvider = this.S11NProvider;

                    using (Stream newObjectStream = new MindTouch.IO.ChunkedMemoryStream())
                    {
                        XmlSerializer sectionSerializer = this.DataToProtect.GetXmlSerializer(s11NProvider.UseOverrides);
                        {
                            DebugTools.DevAssert(ProtectableTypesRegistry.GetXmlSerializer(itemtype, s11NProvider.UseOverrides) == sectionSerializer, null);
                        }

                        //Serialize A section object to a memory stream
                        using(XmlWriter newObjectStreamWriter = XmlWriter.Create(newObjectStream))
                        {
                            sectionSerializer.Serialize(newObjectStreamWriter, this.DataToProtect);
                        }
                        this.dataidrefField = s11NProvider.PackProtectedPart(newObjectStream, null, this.itemtype);
                    }
                }
                return this.dataidrefField;
            }
            set { this.dataidrefField = value; }
        }
    }


    /// <summary>
    /// A static lookup from item-type attributes (as strings) to data item types.
    /// </summary>
    static public class ProtectableTypesRegistry
    {
        static readonly Dictionary<string, Type> _map;

        static ProtectableTypesRegistry()
        {
            _map = new Dictionary<string, Type>();
            Register("Area", AreaType.TypeOfThis);
        }

        static void Register(string rootElementName, Type typeToProtect)
        {
            if (DebugTools.DevAssert(typeof(IProtectableDataType).IsAssignableFrom(typeToProtect) && typeToProtect.IsClass, null).Failed) { return; }
            if (DebugTools.DevAssert(!_map.ContainsKey(rootElementName) && !_map.Values.Contains(typeToProtect), null).Failed) { return; }
            _map.Add(rootElementName, typeToProtect);
        }

        static public XmlSerializer GetXmlSerializer(string rootElementName, bool useOverrides)
        {
            if (DebugTools.DevAssert(_map.ContainsKey(rootElementName), null).Failed) { return null; }
            Type type = _map[rootElementName];
            var dataToProtect = (IProtectableDataType)System.Activator.CreateInstance(type);
            var result = dataToProtect.GetXmlSerializer(useOverrides);
            return result;
        }
    }
}
