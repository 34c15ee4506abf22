using System;
using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Zenrovik.WithoutWire.Common.Shippers.FedExWebService {
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.1015")]
    [SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v13")]
    public partial class Money {
        private string currencyField;
        private decimal amountField;

        public string Currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }

        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
    }
}
