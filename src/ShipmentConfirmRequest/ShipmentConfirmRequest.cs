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
public class ShipmentConfirmRequest {
    
    private Request requestField;
    
    private ShipmentType shipmentField;
    
    private LabelSpecification labelSpecificationField;
    
    public Request Request {
        get {
            return this.requestField;
        }
        set {
            this.requestField = value;
        }
    }
    
    public ShipmentType Shipment {
        get {
            return this.shipmentField;
        }
        set {
            this.shipmentField = value;
        }
    }
    
    public LabelSpecification LabelSpecification {
        get {
            return this.labelSpecificationField;
        }
        set {
            this.labelSpecificationField = value;
        }
    }
}
}
