/*
 * Groups one shipment's order data, sender, recipient and packages.
 */
namespace Zenrovik.BusinessObjects
{
    public class Shipment
    {
        public string TransactionId = string.Empty;
        public OrderData Order;
        public Shippers.Common.ShipPerson Shipper;
        public Shippers.Common.ShipPerson Recipient;
        public Package[] Packages;
        public bool DocumentOnlyInd;
    }
}
