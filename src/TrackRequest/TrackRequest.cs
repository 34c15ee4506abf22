using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Zenrovik.WithoutWire.Common.Shippers.TrackRequest {
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class TrackRequest {
    
    private Request requestField;
    
    private string[] itemsField;
    
    private ItemsChoiceType2[] itemsElementNameField;
    
    private string includeFreightField;
    
    public Request Request {
        get {
            return this.requestField;
        }
        set {
            this.requestField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ShipmentIdentificationNumber", typeof(string))]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
    public string[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemsChoiceType2[] ItemsElementName {
        get {
            return this.itemsElementNameField;
        }
        set {
            this.itemsElementNameField = value;
        }
    }
    
    public string IncludeFreight {
        get {
            return this.includeFreightField;
        }
        set {
            this.includeFreightField = value;
        }
    }
}
}
