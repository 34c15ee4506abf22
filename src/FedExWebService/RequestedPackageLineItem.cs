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
    public partial class RequestedPackageLineItem {
        private string sequenceNumberField;
        private Money insuredValueField;
        private Weight weightField;
        private Dimensions dimensionsField;
        private PhysicalPackagingType physicalPackagingField;
        private CustomerReference[] customerReferencesField;
        private PackageSpecialServicesRequested specialServicesRequestedField;

        [XmlElementAttribute(DataType="positiveInteger")]
        public string SequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
            }
        }

        public Money InsuredValue {
            get {
                return this.insuredValueField;
            }
            set {
                this.insuredValueField = value;
            }
        }

        public Weight Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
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

        public PhysicalPackagingType PhysicalPackaging {
            get {
                return this.physicalPackagingField;
            }
            set {
                this.physicalPackagingField = value;
            }
        }

        [XmlElementAttribute("CustomerReferences")]
        public CustomerReference[] CustomerReferences {
            get {
                return this.customerReferencesField;
            }
            set {
                this.customerReferencesField = value;
            }
        }

        public PackageSpecialServicesRequested SpecialServicesRequested {
            get {
                return this.specialServicesRequestedField;
            }
            set {
                this.specialServicesRequestedField = value;
            }
        }
    }
}
