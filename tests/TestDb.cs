using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using CarrierServices;
using Npgsql;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Shippers.Tests
{
    /// <summary>
    /// Writes the rows a test needs into the test database (values as @p0, @p1, ...), and runs
    /// the carriers' stand-in on the prefix that ReportingServicesURL names.
    /// </summary>
    public static class TestDb
    {
        private static CarrierServer server;

        static TestDb()
        {
            // Under Mono, System.Web's runtime, which the first SOAP proxy starts, swaps in a web
            // configuration system that reads no App.config outside a web host and a program's
            // own exe: start it now and put the test assembly's configuration system back.
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            ConfigurationManager.GetSection("appSettings");
            object own = configSystem.GetValue(null);
            RuntimeHelpers.RunClassConstructor(typeof(System.Web.HttpRuntime).TypeHandle);
            configSystem.SetValue(null, own);
        }

        public static CarrierServer Server
        {
            get
            {
                if (server == null)
                    server = new CarrierServer(ConfigurationManager.AppSettings["ReportingServicesURL"].Replace("reports/", ""));
                return server;
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(
                ConfigurationManager.ConnectionStrings["Warehouse"].ConnectionString))
            {
                connection.Open();
                NpgsqlCommand command = new NpgsqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Empties every table and the stand-in's list of received requests.
        /// </summary>
        public static void Reset()
        {
            Scalar("TRUNCATE Configuration, Printer, Warehouse, Distributor, Orders, OrderAttribute, OrderContainer, " +
                   "Item, Bin, ItemBin, OrderLicensePlate, ShippingLabel RESTART IDENTITY CASCADE");
            lock (Server.Received)
                Server.Received.Clear();
        }

        public static void Config(string shipper, string key, string value, string code = "")
        {
            Scalar("INSERT INTO Configuration (Shipper, Key, Code, Value) VALUES (@p0, @p1, @p2, @p3)", shipper, key, code, value);
        }

        /// <summary>
        /// The carrier's environment and its service URL on the stand-in.
        /// </summary>
        public static void Carrier(string shipper, string path)
        {
            Config(shipper, "Environment", "Test");
            Config(shipper, "Test.WebService.Url", Server.Prefix + path);
        }

        public static void Contact(string shipper)
        {
            Config(shipper, "Shipper.Name", "Dock Manager");
            Config(shipper, "Shipper.Company", "Warehouse Inc");
            Config(shipper, "Shipper.Phone", "555-0100");
            Config(shipper, "Shipper.Email", "dock@example.com");
            Config(shipper, "Shipper.Address1", "1 Depot Rd");
            Config(shipper, "Shipper.City", "Memphis");
            Config(shipper, "Shipper.State", "TN");
            Config(shipper, "Shipper.ZipCode", "38118");
        }

        /// <summary>
        /// An order of a warehouse whose label printer writes to a new temporary file, with one
        /// container, a ship-to in the US and the shipping method attribute when one is given.
        /// </summary>
        public static int Order(string number, string shippingMethod, string warehouse = "MAIN")
        {
            int printerID = (int)Scalar("INSERT INTO Printer (Name, DevicePath) VALUES ('Zebra', @p0) RETURNING PrinterID",
                Path.GetTempFileName());
            int warehouseID = (int)Scalar("INSERT INTO Warehouse (Name, ShippingLabelPrinterID) VALUES (@p0, @p1) RETURNING WarehouseID",
                warehouse, printerID);
            int orderID = (int)Scalar(
                "INSERT INTO Orders (OrderNumber, VendorShipmentNumber, WarehouseID, CustomerName, NotificationEmail, " +
                "CustomerNumber, PurchaseOrderNumber, BillingCode, ShipToName, Address1, Address2, City, State, ZipCode, Country, Phone) " +
                "VALUES (@p0, @p1, @p2, 'Acme Retail', 'buyer@example.com', 'C-77', 'PO-5', 'BC1', 'Jane Roe', '5 Elm St', 'Suite 2', " +
                "'Springfield', 'IL', '62701', 'USA', '217-555-0199') RETURNING OrderID",
                number, "INV-" + number, warehouseID);
            if (shippingMethod != null)
                Attribute(orderID, "Shipping Method", shippingMethod);
            Scalar("INSERT INTO OrderContainer (OrderID) VALUES (@p0)", orderID);
            return orderID;
        }

        public static void Attribute(int orderID, string name, string value)
        {
            Scalar("INSERT INTO OrderAttribute (OrderID, Name, Value) VALUES (@p0, @p1, @p2)", orderID, name, value);
        }

        public static int Container(int orderID)
        {
            return (int)Scalar("SELECT MIN(OrderContainerID) FROM OrderContainer WHERE OrderID = @p0", orderID);
        }

        public static int Item(string description, decimal grossWeight, string country = "CN", string harmonizedCode = "6109")
        {
            return (int)Scalar("INSERT INTO Item (GenericDescription, GrossWeight, StandardCost, CountryOfMFG, HarmonizedCode) " +
                               "VALUES (@p0, @p1, 12.5, @p2, @p3) RETURNING ItemID", description, grossWeight, country, harmonizedCode);
        }

        /// <summary>
        /// A license plate in the order's first container holding the items: item id, quantity,
        /// item id, quantity, ...
        /// </summary>
        public static int Plate(int orderID, string binNumber, params int[] itemsAndQuantities)
        {
            int binID = (int)Scalar("INSERT INTO Bin (BinNumber) VALUES (@p0) RETURNING BinID", binNumber);
            for (int i = 0; i < itemsAndQuantities.Length; i += 2)
                Scalar("INSERT INTO ItemBin (BinID, ItemID, Quantity) VALUES (@p0, @p1, @p2)",
                    binID, itemsAndQuantities[i], itemsAndQuantities[i + 1]);
            return (int)Scalar("INSERT INTO OrderLicensePlate (OrderContainerID, BinID) VALUES (@p0, @p1) RETURNING OrderLicensePlateID",
                Container(orderID), binID);
        }
    }
}
