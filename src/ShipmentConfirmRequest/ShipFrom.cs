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
public class ShipFrom {
    
    private string companyNameField;
    
    private string attentionNameField;
    
    private PhoneNumber phoneNumberField;
    
    private string eMailAddressField;
    
    private Address addressField;
    
    public string CompanyName {
        get {
            return this.companyNameField;
        }
        set {
            this.companyNameField = value;
        }
    }
    
    public string AttentionName {
        get {
            return this.attentionNameField;
        }
        set {
            this.attentionNameField = value;
        }
    }
    
    public PhoneNumber PhoneNumber {
        get {
            return this.phoneNumberField;
        }
        set {
            this.phoneNumberField = value;
        }
    }
    
    public string EMailAddress {
        get {
            return this.eMailAddressField;
        }
        set {
            this.eMailAddressField = value;
        }
    }
    
    public Address Address {
        get {
            return this.addressField;
        }
        set {
            this.addressField = value;
        }
    }
}
}
