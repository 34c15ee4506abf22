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
public class Package {
    
    private CodeType packagingTypeField;
    
    private Dimensions dimensionsField;
    
    private WeightType packageWeightField;
    
    private ReferenceNumberType[] referenceNumberField;
    
    private PackageServiceOptions packageServiceOptionsField;
    
    public CodeType PackagingType {
        get {
            return this.packagingTypeField;
        }
        set {
            this.packagingTypeField = value;
        }
    }
    
    public Dimensions Dimensions {
        get {
            return this.dimensionsField;
        }
        set {
            this.dimensionsField = value;
        }
    }
    
    public WeightType PackageWeight {
        get {
            return this.packageWeightField;
        }
        set {
            this.packageWeightField = value;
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
    
    public PackageServiceOptions PackageServiceOptions {
        get {
            return this.packageServiceOptionsField;
        }
        set {
            this.packageServiceOptionsField = value;
        }
    }
}
}
