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
public class Request {
    
    private TransactionReference transactionReferenceField;
    
    private string requestActionField;
    
    public TransactionReference TransactionReference {
        get {
            return this.transactionReferenceField;
        }
        set {
            this.transactionReferenceField = value;
        }
    }
    
    public string RequestAction {
        get {
            return this.requestActionField;
        }
        set {
            this.requestActionField = value;
        }
    }
}
}
