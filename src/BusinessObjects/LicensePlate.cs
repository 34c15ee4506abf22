/*
 * Writes shipping results for a license plate: the tracking number, delivery date, weight and cost
 * onto its OrderLicensePlate row, and images as ShippingLabel rows.
 */
using System;

namespace Zenrovik.BusinessObjects
{
    public class LicensePlate
    {
        public static void UpdateLicensePlateShippingInfo(int orderLicensePlateID, string trackingNumber,
            DateTime deliveryDate, float weight, float cost)
        {
            DataAccess.Execute(
                "UPDATE OrderLicensePlate SET TrackingNumber = @p1, DeliveryDate = @p2, Weight = @p3, Cost = @p4 " +
                "WHERE OrderLicensePlateID = @p0", orderLicensePlateID, trackingNumber, deliveryDate, weight, cost);
        }

        /// <summary>
        /// Every call inserts a new row, and contentType is stored as given: ContentType gives
        /// Label = 1 and BOL = 2.
        /// </summary>
        public static void InsertShippingLabel(int orderLicensePlateID, byte[] image, int contentType)
        {
            DataAccess.Execute(
                "INSERT INTO ShippingLabel (OrderLicensePlateID, ContentType, Image) VALUES (@p0, @p1, @p2)",
                orderLicensePlateID, contentType, image);
        }
    }
}
