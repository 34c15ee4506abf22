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
    public partial class ShipmentOperationalDetail {
        private DateTime deliveryDateField;
        private bool deliveryDateFieldSpecified;
        private DateTime commitDateField;
        private bool commitDateFieldSpecified;

        [XmlElementAttribute(DataType="date")]
        public DateTime DeliveryDate {
            get {
                return this.deliveryDateField;
            }
            set {
                this.deliveryDateField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool DeliveryDateSpecified {
            get {
                return this.deliveryDateFieldSpecified;
            }
            set {
                this.deliveryDateFieldSpecified = value;
            }
        }

        [XmlElementAttribute(DataType="date")]
        public DateTime CommitDate {
            get {
                return this.commitDateField;
            }
            set {
                this.commitDateField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool CommitDateSpecified {
            get {
                return this.commitDateFieldSpecified;
            }
            set {
                this.commitDateFieldSpecified = value;
            }
        }
    }
}
