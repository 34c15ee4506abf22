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
    public partial class EMailNotificationRecipient {
        private EMailNotificationRecipientType eMailNotificationRecipientTypeField;
        private string eMailAddressField;
        private EMailNotificationEventType[] notificationEventsRequestedField;
        private EMailNotificationFormatType formatField;
        private Localization localizationField;

        public EMailNotificationRecipientType EMailNotificationRecipientType {
            get {
                return this.eMailNotificationRecipientTypeField;
            }
            set {
                this.eMailNotificationRecipientTypeField = value;
            }
        }

        public string EMailAddress {
            get {
                return this.eMailAddressField;
            }
            set {
                this.eMailAddressField = value;
            }
        }

        [XmlElementAttribute("NotificationEventsRequested")]
        public EMailNotificationEventType[] NotificationEventsRequested {
            get {
                return this.notificationEventsRequestedField;
            }
            set {
                this.notificationEventsRequestedField = value;
            }
        }

        public EMailNotificationFormatType Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }

        public Localization Localization {
            get {
                return this.localizationField;
            }
            set {
                this.localizationField = value;
            }
        }
    }
}
