using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Zenrovik.WithoutWire.Common.Shippers.ShipmentConfirmRequest {
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class MonetaryType {
    
    private string currencyCodeField;
    
    private string monetaryValueField;
    
    public string CurrencyCode {
        get {
            return this.currencyCodeField;
        }
        set {
            this.currencyCodeField = value;
        }
    }
    
    public string MonetaryValue {
        get {
            return this.monetaryValueField;
        }
        set {
            this.monetaryValueField = value;
        }
    }
}
}
