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
public class ClosingTime {
    
    private string uTCSignField;
    
    private string offsetToUTCField;
    
    private string timeField;
    
    public string UTCSign {
        get {
            return this.uTCSignField;
        }
        set {
            this.uTCSignField = value;
        }
    }
    
    public string OffsetToUTC {
        get {
            return this.offsetToUTCField;
        }
        set {
            this.offsetToUTCField = value;
        }
    }
    
    public string Time {
        get {
            return this.timeField;
        }
        set {
            this.timeField = value;
        }
    }
}
}
