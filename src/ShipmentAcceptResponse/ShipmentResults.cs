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
public class ShipmentResults {
    
    private ShipmentCharges shipmentChargesField;
    
    private BillingWeight billingWeightField;
    
    private string shipmentIdentificationNumberField;
    
    private PackageResults[] packageResultsField;
    
    private ControlLogReceipt controlLogReceiptField;
    
    public ShipmentCharges ShipmentCharges {
        get {
            return this.shipmentChargesField;
        }
        set {
            this.shipmentChargesField = value;
        }
    }
    
    public BillingWeight BillingWeight {
        get {
            return this.billingWeightField;
        }
        set {
            this.billingWeightField = value;
        }
    }
    
    public string ShipmentIdentificationNumber {
        get {
            return this.shipmentIdentificationNumberField;
        }
        set {
            this.shipmentIdentificationNumberField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("PackageResults")]
    public PackageResults[] PackageResults {
        get {
            return this.packageResultsField;
        }
        set {
            this.packageResultsField = value;
        }
    }
    
    public ControlLogReceipt ControlLogReceipt {
        get {
            return this.controlLogReceiptField;
        }
        set {
            this.controlLogReceiptField = value;
        }
    }
}
}
