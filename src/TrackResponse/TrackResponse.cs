using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Zenrovik.WithoutWire.Common.Shippers.TrackResponse {
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class TrackResponse {
    
    private Response responseField;
    
    private object[] itemsField;
    
    public Response Response {
        get {
            return this.responseField;
        }
        set {
            this.responseField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("DeliveryStop", typeof(DeliveryStop))]
    [System.Xml.Serialization.XmlElementAttribute("Shipment", typeof(ShipmentType))]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}
}
