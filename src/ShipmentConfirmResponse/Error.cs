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
public class Error {
    
    private string errorDescriptionField;
    
    private ErrorLocation[] errorLocationField;
    
    public string ErrorDescription {
        get {
            return this.errorDescriptionField;
        }
        set {
            this.errorDescriptionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ErrorLocation")]
    public ErrorLocation[] ErrorLocation {
        get {
            return this.errorLocationField;
        }
        set {
            this.errorLocationField = value;
        }
    }
}
}
