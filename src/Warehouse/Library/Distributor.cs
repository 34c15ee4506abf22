/*
 * Reads the billing and address columns of the distributor linked to one order through
 * Orders.DistributorID, and returns them as text in a dictionary keyed by column name.
 */
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Zenrovik.BusinessObjects;

namespace Zenrovik.WithoutWire.Warehouse.Library
{
    public class Distributor
    {
        /// <summary>
        /// The third-party billing data of the distributor of the order with that number, column
        /// name -> value; empty when the order has no distributor.
        /// </summary>
        public static Dictionary<string, string> GetThirdPartyBillingInfo(string orderNumber)
        {
            Dictionary<string, string> info = new Dictionary<string, string>();
            using (RefCountingDataReader reader = DataAccess.Reader(
                "SELECT d.IsThirdPartyBilling, d.AccountNumber, d.PersonName, d.CompanyName, d.PhoneNumber, " +
                "d.EmailAddress, d.Address1, d.Address2, d.City, d.State, d.ZipCode, d.CountryCode " +
                "FROM Orders o JOIN Distributor d ON d.DistributorID = o.DistributorID WHERE o.OrderNumber = @p0",
                orderNumber))
            {
                // Only the first matching row is read; when the order is missing or has no
                // distributor, the join yields no row and the dictionary stays empty.
                if (reader.Read())
                {
                    // Column i is stored under Names[i], so Names must keep the same order as the
                    // SELECT list; a NULL column becomes an empty string, because DBNull converts
                    // to one.
                    for (int i = 0; i < reader.InnerReader.FieldCount; i++)
                        info[Names[i]] = reader.InnerReader[i].ToString();
                }
            }
            return info;
        }

        private static readonly string[] Names =
        {
            "IsThirdPartyBilling", "AccountNumber", "PersonName", "CompanyName", "PhoneNumber", "EmailAddress",
            "Address1", "Address2", "City", "State", "ZipCode", "CountryCode"
        };
    }
}
