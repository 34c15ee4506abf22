/*
 * Lists the items stored in one bin, giving each item's description, gross weight, standard cost,
 * country of manufacture and harmonized code together with its quantity in that bin, in ItemID
 * order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Zenrovik.BusinessObjects
{
    public class ItemBin
    {
        /// <summary>
        /// The items in a license plate's bin, with their quantities.
        /// </summary>
        public static List<LPDetailsInfo> ListLpDetails(int binID)
        {
            List<LPDetailsInfo> details = new List<LPDetailsInfo>();
            using (RefCountingDataReader reader = DataAccess.Reader(
                "SELECT i.GenericDescription, i.GrossWeight, ib.Quantity, i.StandardCost, i.CountryOfMFG, i.HarmonizedCode " +
                "FROM ItemBin ib JOIN Item i ON i.ItemID = ib.ItemID WHERE ib.BinID = @p0 ORDER BY i.ItemID", binID))
            {
                while (reader.Read())
                {
                    // Convert.ToDecimal throws on a NULL weight, quantity or cost, while ToString
                    // turns a NULL text column into string.Empty.
                    details.Add(new LPDetailsInfo
                    {
                        ItemGenericDescription = reader.InnerReader["GenericDescription"].ToString(),
                        GrossWeight = Convert.ToDecimal(reader.InnerReader["GrossWeight"]),
                        Quantity = Convert.ToDecimal(reader.InnerReader["Quantity"]),
                        StandardCost = Convert.ToDecimal(reader.InnerReader["StandardCost"]),
                        CountryOfMFG = reader.InnerReader["CountryOfMFG"].ToString(),
                        HarmonizedCode = reader.InnerReader["HarmonizedCode"].ToString()
                    });
                }
            }
            // A bin with no ItemBin rows gives an empty list, not null.
            return details;
        }
    }
}
