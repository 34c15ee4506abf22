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
    public partial class RequestedShipment {
        private DateTime shipTimestampField;
        private DropoffType dropoffTypeField;
        private ServiceType serviceTypeField;
        private PackagingType packagingTypeField;
        private Weight totalWeightField;
        private Party shipperField;
        private Party recipientField;
        private Payment shippingChargesPaymentField;
        private ShipmentSpecialServicesRequested specialServicesRequestedField;
        private CustomsClearanceDetail customsClearanceDetailField;
        private LabelSpecification labelSpecificationField;
        private RateRequestType[] rateRequestTypesField;
        private TrackingId masterTrackingIdField;
        private string packageCountField;
        private RequestedPackageLineItem[] requestedPackageLineItemsField;

        public DateTime ShipTimestamp {
            get {
                return this.shipTimestampField;
            }
            set {
                this.shipTimestampField = value;
            }
        }

        public DropoffType DropoffType {
            get {
                return this.dropoffTypeField;
            }
            set {
                this.dropoffTypeField = value;
            }
        }

        public ServiceType ServiceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }

        public PackagingType PackagingType {
            get {
                return this.packagingTypeField;
            }
            set {
                this.packagingTypeField = value;
            }
        }

        public Weight TotalWeight {
            get {
                return this.totalWeightField;
            }
            set {
                this.totalWeightField = value;
            }
        }

        public Party Shipper {
            get {
                return this.shipperField;
            }
            set {
                this.shipperField = value;
            }
        }

        public Party Recipient {
            get {
                return this.recipientField;
            }
            set {
                this.recipientField = value;
            }
        }

        public Payment ShippingChargesPayment {
            get {
                return this.shippingChargesPaymentField;
            }
            set {
                this.shippingChargesPaymentField = value;
            }
        }

        public ShipmentSpecialServicesRequested SpecialServicesRequested {
            get {
                return this.specialServicesRequestedField;
            }
            set {
                this.specialServicesRequestedField = value;
            }
        }

        public CustomsClearanceDetail CustomsClearanceDetail {
            get {
                return this.customsClearanceDetailField;
            }
            set {
                this.customsClearanceDetailField = value;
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

        [XmlElementAttribute("RateRequestTypes")]
        public RateRequestType[] RateRequestTypes {
            get {
                return this.rateRequestTypesField;
            }
            set {
                this.rateRequestTypesField = value;
            }
        }

        public TrackingId MasterTrackingId {
            get {
                return this.masterTrackingIdField;
            }
            set {
                this.masterTrackingIdField = value;
            }
        }

        [XmlElementAttribute(DataType="nonNegativeInteger")]
        public string PackageCount {
            get {
                return this.packageCountField;
            }
            set {
                this.packageCountField = value;
            }
        }

        [XmlElementAttribute("RequestedPackageLineItems")]
        public RequestedPackageLineItem[] RequestedPackageLineItems {
            get {
                return this.requestedPackageLineItemsField;
            }
            set {
                this.requestedPackageLineItemsField = value;
            }
        }
    }
}
