using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Zenrovik.WithoutWire.Common.Shippers.ShipmentConfirmRequest {
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class NotificationType {
    
    private string notificationCodeField;
    
    private EMailMessage eMailMessageField;
    
    public string NotificationCode {
        get {
            return this.notificationCodeField;
        }
        set {
            this.notificationCodeField = value;
        }
    }
    
    public EMailMessage EMailMessage {
        get {
            return this.eMailMessageField;
        }
        set {
            this.eMailMessageField = value;
        }
    }
}
}
