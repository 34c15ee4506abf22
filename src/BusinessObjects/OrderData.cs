/*
 * Order-level fields of a Shipment: reference numbers, delivery options and the shipping method.
 * Strings start as string.Empty; a null DeliveryDate means no date was set.
 */
using System;

namespace Zenrovik.BusinessObjects
{
    public class OrderData
    {
        public string InvoiceNumber = string.Empty;
        public string CustomerReferenceNumber = string.Empty;
        public string PurchaseOrderNumber = string.Empty;
        public string BillingCode = string.Empty;
        public string CustomerClass = string.Empty;
        public DateTime? DeliveryDate;
        public string DeliveryPoint = string.Empty;
        /// <summary>
        /// When unset, this is ServiceDefault, the enum's first value.
        /// </summary>
        public SignatureRequirement SignatureRequirement;
        public string ShippingMethod = string.Empty;
        public string ShippingMethodDesc = string.Empty;
        public string QuoteID = string.Empty;
        public string SpecialInstructions = string.Empty;
        public bool LiftgateDelivery;
        public bool InsideDelivery;
        public bool ArrivalNotification;
    }
}
