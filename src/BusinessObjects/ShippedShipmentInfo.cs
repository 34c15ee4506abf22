namespace Zenrovik.BusinessObjects
{
    public class ShippedShipmentInfo
    {
        public ShippedPackageInfo Shipment = new ShippedPackageInfo();
        public ShippedPackageInfo[] Packages;

        /// <summary>
        /// Adds a shipped package to the shipment totals: the first package's tracking number
        /// stands for the shipment, weights and costs are summed, the latest delivery date is kept.
        /// </summary>
        public void UpdateShipmentInfo(ShippedPackageInfo package)
        {
            if (Shipment.TrackingNumber == string.Empty)
                Shipment.TrackingNumber = package.TrackingNumber;
            if (package.DeliveryDate > Shipment.DeliveryDate)
                Shipment.DeliveryDate = package.DeliveryDate;
            Shipment.Weight += package.Weight;
            Shipment.Cost += package.Cost;
        }
    }
}
