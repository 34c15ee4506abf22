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
public class AccountCharacteristics {
    
    private CodeType usageTypeField;
    
    private CodeType customerClassificationField;
    
    private Translate translateField;
    
    private string[] eMailContentField;
    
    public CodeType UsageType {
        get {
            return this.usageTypeField;
        }
        set {
            this.usageTypeField = value;
        }
    }
    
    public CodeType CustomerClassification {
        get {
            return this.customerClassificationField;
        }
        set {
            this.customerClassificationField = value;
        }
    }
    
    public Translate Translate {
        get {
            return this.translateField;
        }
        set {
            this.translateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("EMailContent")]
    public string[] EMailContent {
        get {
            return this.eMailContentField;
        }
        set {
            this.eMailContentField = value;
        }
    }
}
}
