using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Zenrovik.WithoutWire.Common.Shippers.ShipmentConfirmRequest {
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class ShipmentType {
    
    private string descriptionField;
    
    private Shipper shipperField;
    
    private ShipTo shipToField;
    
    private ShipFrom shipFromField;
    
    private PaymentInformation paymentInformationField;
    
    private ReferenceNumberType[] referenceNumberField;
    
    private CodeType serviceField;
    
    private MonetaryType invoiceLineTotalField;
    
    private string numberOfPiecesField;
    
    private string scheduledDeliveryDateField;
    
    private string uSPSEndorsementField;
    
    private string costCenterField;
    
    private string packageIDField;
    
    private ShipmentServiceOptions shipmentServiceOptionsField;
    
    private Package[] packageField;
    
    public string Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }
    
    public Shipper Shipper {
        get {
            return this.shipperField;
        }
        set {
            this.shipperField = value;
        }
    }
    
    public ShipTo ShipTo {
        get {
            return this.shipToField;
        }
        set {
            this.shipToField = value;
        }
    }
    
    public ShipFrom ShipFrom {
        get {
            return this.shipFromField;
        }
        set {
            this.shipFromField = value;
        }
    }
    
    public PaymentInformation PaymentInformation {
        get {
            return this.paymentInformationField;
        }
        set {
            this.paymentInformationField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ReferenceNumber")]
    public ReferenceNumberType[] ReferenceNumber {
        get {
            return this.referenceNumberField;
        }
        set {
            this.referenceNumberField = value;
        }
    }
    
    public CodeType Service {
        get {
            return this.serviceField;
        }
        set {
            this.serviceField = value;
        }
    }
    
    public MonetaryType InvoiceLineTotal {
        get {
            return this.invoiceLineTotalField;
        }
        set {
            this.invoiceLineTotalField = value;
        }
    }
    
    public string NumberOfPieces {
        get {
            return this.numberOfPiecesField;
        }
        set {
            this.numberOfPiecesField = value;
        }
    }
    
    public string ScheduledDeliveryDate {
        get {
            return this.scheduledDeliveryDateField;
        }
        set {
            this.scheduledDeliveryDateField = value;
        }
    }
    
    public string USPSEndorsement {
        get {
            return this.uSPSEndorsementField;
        }
        set {
            this.uSPSEndorsementField = value;
        }
    }
    
    public string CostCenter {
        get {
            return this.costCenterField;
        }
        set {
            this.costCenterField = value;
        }
    }
    
    public string PackageID {
        get {
            return this.packageIDField;
        }
        set {
            this.packageIDField = value;
        }
    }
    
    public ShipmentServiceOptions ShipmentServiceOptions {
        get {
            return this.shipmentServiceOptionsField;
        }
        set {
            this.shipmentServiceOptionsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Package")]
    public Package[] Package {
        get {
            return this.packageField;
        }
        set {
            this.packageField = value;
        }
    }
}
}
