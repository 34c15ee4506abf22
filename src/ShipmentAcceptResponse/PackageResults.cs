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
public class PackageResults {
    
    private string trackingNumberField;
    
    private LabelImage labelImageField;
    
    private string uSPSPICNumberField;
    
    public string TrackingNumber {
        get {
            return this.trackingNumberField;
        }
        set {
            this.trackingNumberField = value;
        }
    }
    
    public LabelImage LabelImage {
        get {
            return this.labelImageField;
        }
        set {
            this.labelImageField = value;
        }
    }
    
    public string USPSPICNumber {
        get {
            return this.uSPSPICNumberField;
        }
        set {
            this.uSPSPICNumberField = value;
        }
    }
}
}
