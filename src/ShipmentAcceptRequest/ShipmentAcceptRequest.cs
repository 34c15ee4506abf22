using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Zenrovik.WithoutWire.Common.Shippers.ShipmentAcceptRequest {
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class ShipmentAcceptRequest {
    
    private Request requestField;
    
    private string shipmentDigestField;
    
    public Request Request {
        get {
            return this.requestField;
        }
        set {
            this.requestField = value;
        }
    }
    
    public string ShipmentDigest {
        get {
            return this.shipmentDigestField;
        }
        set {
            this.shipmentDigestField = value;
        }
    }
}
}
