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
public class LabelSpecification {
    
    private LabelPrintMethod labelPrintMethodField;
    
    private string hTTPUserAgentField;
    
    private LabelImageFormat labelImageFormatField;
    
    public LabelPrintMethod LabelPrintMethod {
        get {
            return this.labelPrintMethodField;
        }
        set {
            this.labelPrintMethodField = value;
        }
    }
    
    public string HTTPUserAgent {
        get {
            return this.hTTPUserAgentField;
        }
        set {
            this.hTTPUserAgentField = value;
        }
    }
    
    public LabelImageFormat LabelImageFormat {
        get {
            return this.labelImageFormatField;
        }
        set {
            this.labelImageFormatField = value;
        }
    }
}
}
