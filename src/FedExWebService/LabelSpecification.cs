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
    public partial class LabelSpecification {
        private LabelFormatType labelFormatTypeField;
        private ShippingDocumentImageType imageTypeField;
        private bool imageTypeFieldSpecified;
        private LabelStockType labelStockTypeField;
        private bool labelStockTypeFieldSpecified;

        public LabelFormatType LabelFormatType {
            get {
                return this.labelFormatTypeField;
            }
            set {
                this.labelFormatTypeField = value;
            }
        }

        public ShippingDocumentImageType ImageType {
            get {
                return this.imageTypeField;
            }
            set {
                this.imageTypeField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ImageTypeSpecified {
            get {
                return this.imageTypeFieldSpecified;
            }
            set {
                this.imageTypeFieldSpecified = value;
            }
        }

        public LabelStockType LabelStockType {
            get {
                return this.labelStockTypeField;
            }
            set {
                this.labelStockTypeField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool LabelStockTypeSpecified {
            get {
                return this.labelStockTypeFieldSpecified;
            }
            set {
                this.labelStockTypeFieldSpecified = value;
            }
        }
    }
}
