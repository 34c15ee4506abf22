using System;
using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Zenrovik.WithoutWire.Common.Shippers.FedExWebService {
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1015")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="ShipServiceSoapBinding", Namespace="http://fedex.com/ws/ship/v13")]
    public partial class ShipService : SoapHttpClientProtocol {

        public ShipService() {
        }

        [SoapDocumentMethodAttribute("http://fedex.com/ws/ship/v13/processShipment", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("ProcessShipmentReply", Namespace="http://fedex.com/ws/ship/v13")]
        public ProcessShipmentReply processShipment([XmlElementAttribute(Namespace="http://fedex.com/ws/ship/v13")] ProcessShipmentRequest ProcessShipmentRequest) {
            object[] results = this.Invoke("processShipment", new object[] {
                        ProcessShipmentRequest});
            return ((ProcessShipmentReply)(results[0]));
        }
    }
}
