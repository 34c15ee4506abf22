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
    public partial class WebAuthenticationCredential {
        private string keyField;
        private string passwordField;

        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }

        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
}
