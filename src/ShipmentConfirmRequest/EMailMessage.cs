using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Zenrovik.WithoutWire.Common.Shippers.ShipmentConfirmRequest {
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class EMailMessage {
    
    private string[] eMailAddressField;
    
    private string fromNameField;
    
    [System.Xml.Serialization.XmlElementAttribute("EMailAddress")]
    public string[] EMailAddress {
        get {
            return this.eMailAddressField;
        }
        set {
            this.eMailAddressField = value;
        }
    }
    
    public string FromName {
        get {
            return this.fromNameField;
        }
        set {
            this.fromNameField = value;
        }
    }
}
}
