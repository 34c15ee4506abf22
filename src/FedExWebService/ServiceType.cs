using System;
using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Zenrovik.WithoutWire.Common.Shippers.FedExWebService {
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.1015")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v13")]
    public enum ServiceType {
        EUROPE_FIRST_INTERNATIONAL_PRIORITY,
        FEDEX_1_DAY_FREIGHT,
        FEDEX_2_DAY,
        FEDEX_2_DAY_AM,
        FEDEX_2_DAY_FREIGHT,
        FEDEX_3_DAY_FREIGHT,
        FEDEX_DISTANCE_DEFERRED,
        FEDEX_EXPRESS_SAVER,
        FEDEX_FIRST_FREIGHT,
        FEDEX_FREIGHT_ECONOMY,
        FEDEX_FREIGHT_PRIORITY,
        FEDEX_GROUND,
        FEDEX_NEXT_DAY_AFTERNOON,
        FEDEX_NEXT_DAY_EARLY_MORNING,
        FEDEX_NEXT_DAY_END_OF_DAY,
        FEDEX_NEXT_DAY_FREIGHT,
        FEDEX_NEXT_DAY_MID_MORNING,
        FIRST_OVERNIGHT,
        GROUND_HOME_DELIVERY,
        INTERNATIONAL_ECONOMY,
        INTERNATIONAL_ECONOMY_FREIGHT,
        INTERNATIONAL_FIRST,
        INTERNATIONAL_PRIORITY,
        INTERNATIONAL_PRIORITY_FREIGHT,
        PRIORITY_OVERNIGHT,
        SAME_DAY,
        SAME_DAY_CITY,
        SMART_POST,
        STANDARD_OVERNIGHT,
    }
}
