/*
 * Order-level queries and updates, all keyed by OrderID. The static methods finish with their
 * reader before returning. ListContainerIDs and GetOrderSummary instead return the open reader, so
 * the caller must read and dispose it, and disposing it releases its connection.
 * ListOrderLicensePlates reaches the plates through OrderContainer and adds each plate's bin
 * number and the bin's total quantity.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Zenrovik.WithoutWire.Warehouse.Library.Structures;

namespace Zenrovik.BusinessObjects
{
    public class Order
    {
        /// <summary>
        /// The value of the order's attribute of that name, or string.Empty.
        /// </summary>
        public static string GetOrderAttribute(int orderID, string name)
        {
            // A missing row and a NULL Value both become string.Empty, so callers cannot tell them
            // from a stored empty value.
            return (string)DataAccess.Scalar(
                "SELECT Value FROM OrderAttribute WHERE OrderID = @p0 AND Name = @p1", orderID, name) ?? string.Empty;
        }

        /// <summary>
        /// The order's containers (OrderContainerID), in the order they were made.
        /// </summary>
        public RefCountingDataReader ListContainerIDs(int orderID)
        {
            // The returned reader holds an open connection until it is disposed.
            return DataAccess.Reader(
                "SELECT OrderContainerID FROM OrderContainer WHERE OrderID = @p0 ORDER BY OrderContainerID", orderID);
        }

        /// <summary>
        /// One row: OrderNumber, CustomerName, NotificationEmail and WarehouseName.
        /// </summary>
        public RefCountingDataReader GetOrderSummary(int orderID)
        {
            return DataAccess.Reader(
                "SELECT o.OrderNumber, o.CustomerName, o.NotificationEmail, w.Name AS WarehouseName " +
                "FROM Orders o JOIN Warehouse w ON w.WarehouseID = o.WarehouseID WHERE o.OrderID = @p0", orderID);
        }

        public static void UpdateOrderShippingInfo(int orderID, string trackingNumber, DateTime deliveryDate,
            float weight, float cost, byte[] imageBOL)
        {
            // Overwrites all five shipping columns at once; a null imageBOL is sent as DBNull and
            // clears BOLImage.
            DataAccess.Execute(
                "UPDATE Orders SET TrackingNumber = @p1, ShipDeliveryDate = @p2, ShipWeight = @p3, ShipCost = @p4, " +
                "BOLImage = @p5 WHERE OrderID = @p0", orderID, trackingNumber, deliveryDate, weight, cost, imageBOL);
        }

        /// <summary>
        /// The shipping label printer of the order's warehouse, or 0.
        /// </summary>
        public static int GetDefaultShippingLabelPrinterID(int orderID)
        {
            object printerID = DataAccess.Scalar(
                "SELECT w.ShippingLabelPrinterID FROM Orders o JOIN Warehouse w ON w.WarehouseID = o.WarehouseID " +
                "WHERE o.OrderID = @p0", orderID);
            // 0 covers both a missing order and a warehouse with no printer set.
            return printerID == null ? 0 : Convert.ToInt32(printerID);
        }

        /// <summary>
        /// The license plates of the order's containers, each with the total quantity of its bin.
        /// </summary>
        public static List<BatchPickingContainerLicensePlateInfo> ListOrderLicensePlates(int orderID)
        {
            List<BatchPickingContainerLicensePlateInfo> licensePlates = new List<BatchPickingContainerLicensePlateInfo>();
            // COALESCE makes a bin with no ItemBin rows total 0 instead of NULL, so
            // Convert.ToDecimal below does not throw; a bin holding quantities 2 and 3 gives 5.
            using (RefCountingDataReader reader = DataAccess.Reader(
                "SELECT lp.OrderLicensePlateID, lp.OrderContainerID, lp.BinID, b.BinNumber, " +
                "(SELECT COALESCE(SUM(ib.Quantity), 0) FROM ItemBin ib WHERE ib.BinID = lp.BinID) AS TotalQuantity " +
                "FROM OrderLicensePlate lp JOIN OrderContainer oc ON oc.OrderContainerID = lp.OrderContainerID " +
                "JOIN Bin b ON b.BinID = lp.BinID WHERE oc.OrderID = @p0 ORDER BY lp.OrderLicensePlateID", orderID))
            {
                while (reader.Read())
                {
                    licensePlates.Add(new BatchPickingContainerLicensePlateInfo
                    {
                        OrderLicensePlateID = Convert.ToInt32(reader.InnerReader["OrderLicensePlateID"]),
                        OrderContainerID = Convert.ToInt32(reader.InnerReader["OrderContainerID"]),
                        BinID = Convert.ToInt32(reader.InnerReader["BinID"]),
                        BinNumber = reader.InnerReader["BinNumber"].ToString(),
                        TotalQuantity = Convert.ToDecimal(reader.InnerReader["TotalQuantity"])
                    });
                }
            }
            // Plates come in OrderLicensePlateID order; an order with none gives an empty list.
            return licensePlates;
        }
    }
}
