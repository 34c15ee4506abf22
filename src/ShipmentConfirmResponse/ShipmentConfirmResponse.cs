using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Zenrovik.WithoutWire.Common.Shippers.ShipmentConfirmResponse {
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class ShipmentConfirmResponse {
    
    private Response responseField;
    
    private string shipmentDigestField;
    
    public Response Response {
        get {
            return this.responseField;
        }
        set {
            this.responseField = value;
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
