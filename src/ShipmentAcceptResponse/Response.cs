using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Zenrovik.WithoutWire.Common.Shippers.ShipmentAcceptResponse {
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class Response {
    
    private string responseStatusCodeField;
    
    private Error[] errorField;
    
    public string ResponseStatusCode {
        get {
            return this.responseStatusCodeField;
        }
        set {
            this.responseStatusCodeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Error")]
    public Error[] Error {
        get {
            return this.errorField;
        }
        set {
            this.errorField = value;
        }
    }
}
}
