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
    public partial class CompletedPackageDetail {
        private TrackingId[] trackingIdsField;
        private PackageRating packageRatingField;
        private ShippingDocument labelField;

        [XmlElementAttribute("TrackingIds")]
        public TrackingId[] TrackingIds {
            get {
                return this.trackingIdsField;
            }
            set {
                this.trackingIdsField = value;
            }
        }

        public PackageRating PackageRating {
            get {
                return this.packageRatingField;
            }
            set {
                this.packageRatingField = value;
            }
        }

        public ShippingDocument Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
    }
}
