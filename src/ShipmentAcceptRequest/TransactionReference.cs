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
public class TransactionReference {
    
    private CustomerContext customerContextField;
    
    private string xpciVersionField;
    
    public CustomerContext CustomerContext {
        get {
            return this.customerContextField;
        }
        set {
            this.customerContextField = value;
        }
    }
    
    public string XpciVersion {
        get {
            return this.xpciVersionField;
        }
        set {
            this.xpciVersionField = value;
        }
    }
}
}
