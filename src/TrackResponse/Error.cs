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
public class Error {
    
    private string errorSeverityField;
    
    private string errorCodeField;
    
    private string errorDescriptionField;
    
    private string minimumRetrySecondsField;
    
    private ErrorLocation[] errorLocationField;
    
    private string[] errorDigestField;
    
    public string ErrorSeverity {
        get {
            return this.errorSeverityField;
        }
        set {
            this.errorSeverityField = value;
        }
    }
    
    public string ErrorCode {
        get {
            return this.errorCodeField;
        }
        set {
            this.errorCodeField = value;
        }
    }
    
    public string ErrorDescription {
        get {
            return this.errorDescriptionField;
        }
        set {
            this.errorDescriptionField = value;
        }
    }
    
    public string MinimumRetrySeconds {
        get {
            return this.minimumRetrySecondsField;
        }
        set {
            this.minimumRetrySecondsField = value;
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
    
    [System.Xml.Serialization.XmlElementAttribute("ErrorDigest")]
    public string[] ErrorDigest {
        get {
            return this.errorDigestField;
        }
        set {
            this.errorDigestField = value;
        }
    }
}
}
