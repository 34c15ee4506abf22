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
    public partial class CustomsClearanceDetail {
        private Payment dutiesPaymentField;
        private InternationalDocumentContentType documentContentField;
        private Money customsValueField;
        private Commodity[] commoditiesField;

        public Payment DutiesPayment {
            get {
                return this.dutiesPaymentField;
            }
            set {
                this.dutiesPaymentField = value;
            }
        }

        public InternationalDocumentContentType DocumentContent {
            get {
                return this.documentContentField;
            }
            set {
                this.documentContentField = value;
            }
        }

        public Money CustomsValue {
            get {
                return this.customsValueField;
            }
            set {
                this.customsValueField = value;
            }
        }

        [XmlElementAttribute("Commodities")]
        public Commodity[] Commodities {
            get {
                return this.commoditiesField;
            }
            set {
                this.commoditiesField = value;
            }
        }
    }
}
