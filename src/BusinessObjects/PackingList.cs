/*
 * Builds a container's packing list by joining OrderContainer to its order and copying the order's
 * customer, reference and ship-to columns into the public fields.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Zenrovik.BusinessObjects
{
    /// <summary>
    /// The packing list of an order container: the order's ship-to and reference fields.
    /// </summary>
    public class PackingList
    {
        public string CustomerNumber;
        public string PurchaseOrderNumber;
        public string BillingCode;
        public string CustomerClass;
        public DateTime? DeliveryDate;
        public string Name;
        public string Address1;
        public string Address2;
        public string City;
        public string State;
        public string ZipCode;
        public string Country;
        public string Phone;

        public static PackingList GetPackingList(int orderContainerID)
        {
            PackingList packingList = new PackingList();
            // o.* is read by column name below, so the Orders table must have every column named
            // there or the reader's indexer throws.
            using (RefCountingDataReader reader = DataAccess.Reader(
                "SELECT o.* FROM Orders o JOIN OrderContainer oc ON oc.OrderID = o.OrderID WHERE oc.OrderContainerID = @p0",
                orderContainerID))
            {
                // If no order matches, every field stays null and the object is still returned.
                if (reader.Read())
                {
                    // ToString turns a NULL column into string.Empty, so a matched order never
                    // leaves these text fields null.
                    packingList.CustomerNumber = reader.InnerReader["CustomerNumber"].ToString();
                    packingList.PurchaseOrderNumber = reader.InnerReader["PurchaseOrderNumber"].ToString();
                    packingList.BillingCode = reader.InnerReader["BillingCode"].ToString();
                    packingList.CustomerClass = reader.InnerReader["CustomerClass"].ToString();
                    // DeliveryDate is checked for DBNull because Convert.ToDateTime would throw on
                    // it; it then stays null.
                    if (reader.InnerReader["DeliveryDate"] != DBNull.Value)
                        packingList.DeliveryDate = Convert.ToDateTime(reader.InnerReader["DeliveryDate"]);
                    // Name is filled from the ShipToName column.
                    packingList.Name = reader.InnerReader["ShipToName"].ToString();
                    packingList.Address1 = reader.InnerReader["Address1"].ToString();
                    packingList.Address2 = reader.InnerReader["Address2"].ToString();
                    packingList.City = reader.InnerReader["City"].ToString();
                    packingList.State = reader.InnerReader["State"].ToString();
                    packingList.ZipCode = reader.InnerReader["ZipCode"].ToString();
                    packingList.Country = reader.InnerReader["Country"].ToString();
                    packingList.Phone = reader.InnerReader["Phone"].ToString();
                }
            }
            return packingList;
        }
    }
}
