/*
 * Looks up an order container by its ID and copies the ID, number and vendor shipment number of
 * the order it belongs to into a new object.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Zenrovik.BusinessObjects;

namespace Zenrovik.WithoutWire.Warehouse.Library
{
    /// <summary>
    /// An order container with the numbers of its order.
    /// </summary>
    public class OrderContainerRealTime
    {
        public int OrderID;
        public string OrderNumber;
        public string VendorShipmentNumber;

        public static OrderContainerRealTime GetOrderContainerRealTime(int orderContainerID)
        {
            OrderContainerRealTime ocrt = new OrderContainerRealTime();
            using (RefCountingDataReader reader = DataAccess.Reader(
                "SELECT o.OrderID, o.OrderNumber, o.VendorShipmentNumber FROM OrderContainer oc " +
                "JOIN Orders o ON o.OrderID = oc.OrderID WHERE oc.OrderContainerID = @p0", orderContainerID))
            {
                // With no matching row the fields keep their defaults, so callers get OrderID 0
                // and null strings rather than a null object.
                if (reader.Read())
                {
                    ocrt.OrderID = Convert.ToInt32(reader.InnerReader["OrderID"]);
                    ocrt.OrderNumber = reader.InnerReader["OrderNumber"].ToString();
                    // A NULL vendor shipment number comes back as an empty string, because DBNull
                    // converts to one.
                    ocrt.VendorShipmentNumber = reader.InnerReader["VendorShipmentNumber"].ToString();
                }
            }
            return ocrt;
        }
    }
}
