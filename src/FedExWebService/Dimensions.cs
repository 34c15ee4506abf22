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
    public partial class Dimensions {
        private string lengthField;
        private string widthField;
        private string heightField;
        private LinearUnits unitsField;

        [XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }

        [XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }

        [XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }

        public LinearUnits Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
    }
}
