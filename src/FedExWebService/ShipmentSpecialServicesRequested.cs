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
    public partial class ShipmentSpecialServicesRequested {
        private ShipmentSpecialServiceType[] specialServiceTypesField;
        private HoldAtLocationDetail holdAtLocationDetailField;
        private EMailNotificationDetail eMailNotificationDetailField;

        [XmlElementAttribute("SpecialServiceTypes")]
        public ShipmentSpecialServiceType[] SpecialServiceTypes {
            get {
                return this.specialServiceTypesField;
            }
            set {
                this.specialServiceTypesField = value;
            }
        }

        public HoldAtLocationDetail HoldAtLocationDetail {
            get {
                return this.holdAtLocationDetailField;
            }
            set {
                this.holdAtLocationDetailField = value;
            }
        }

        public EMailNotificationDetail EMailNotificationDetail {
            get {
                return this.eMailNotificationDetailField;
            }
            set {
                this.eMailNotificationDetailField = value;
            }
        }
    }
}
