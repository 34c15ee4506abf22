/*
 * For each command-line argument, parses it as an order id, calls Ship.AutoShip with it and prints
 * the returned value. It then opens its own connection from the "Warehouse" connection string and
 * prints every license plate of that order's containers. Each plate is printed with its bin
 * number, tracking number, weight and cost.
 */
using System;
using System.Configuration;
using Npgsql;
using Zenrovik.WithoutWire.Common.Shippers;

namespace AutoShip
{
    /// <summary>
    /// Auto-ships the orders whose ids are given on the command line and prints, for each, what
    /// AutoShip returned and the tracking numbers, weights and costs that it recorded.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            foreach (string arg in args)
            {
                // int.Parse throws on a non-numeric argument, and nothing catches it, so the
                // arguments after it are never processed.
                int orderID = int.Parse(arg);
                Console.WriteLine("Order {0}: AutoShip returned {1}", orderID, Ship.AutoShip(orderID));

                using (NpgsqlConnection connection = new NpgsqlConnection(
                    ConfigurationManager.ConnectionStrings["Warehouse"].ConnectionString))
                {
                    connection.Open();
                    // The query runs after AutoShip has returned, so it shows the rows as that
                    // call left them.
                    NpgsqlCommand command = new NpgsqlCommand(
                        "SELECT b.BinNumber, lp.TrackingNumber, lp.Weight, lp.Cost FROM OrderLicensePlate lp " +
                        "JOIN Bin b ON b.BinID = lp.BinID JOIN OrderContainer oc ON oc.OrderContainerID = lp.OrderContainerID " +
                        "WHERE oc.OrderID = @orderID ORDER BY lp.OrderLicensePlateID", connection);
                    command.Parameters.AddWithValue("orderID", orderID);
                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        // An order with no license plates prints only its AutoShip line.
                        while (reader.Read())
                            Console.WriteLine("  {0}: tracking {1}, weight {2}, cost {3}",
                                reader[0], reader[1], reader[2], reader[3]);
                    }
                }
            }
        }
    }
}
