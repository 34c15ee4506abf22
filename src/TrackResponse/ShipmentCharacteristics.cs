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
public class ShipmentCharacteristics : CodeType {
    
    private string quantityField;
    
    private ShipmentCharacteristicsSpecialHandlingIndicator specialHandlingIndicatorField;
    
    private CodeType[] specialHandlingField;
    
    public string Quantity {
        get {
            return this.quantityField;
        }
        set {
            this.quantityField = value;
        }
    }
    
    public ShipmentCharacteristicsSpecialHandlingIndicator SpecialHandlingIndicator {
        get {
            return this.specialHandlingIndicatorField;
        }
        set {
            this.specialHandlingIndicatorField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("SpecialHandling")]
    public CodeType[] SpecialHandling {
        get {
            return this.specialHandlingField;
        }
        set {
            this.specialHandlingField = value;
        }
    }
}
}
