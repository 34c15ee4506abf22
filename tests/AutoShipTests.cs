using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using Zenrovik.WithoutWire.Common.Shippers;

namespace Shippers.Tests
{
    public class AutoShipTests
    {
        public AutoShipTests()
        {
            TestDb.Reset();
            foreach (string carrier in new[] { "FedEx", "UPS", "ABF" })
            {
                TestDb.Carrier(carrier, carrier.ToLower() + "/");
                TestDb.Contact(carrier);
            }
            TestDb.Config("FedEx", "Test.Shipper.Key", "key");
            TestDb.Config("FedEx", "Test.Shipper.Password", "secret");
            TestDb.Config("FedEx", "Test.Shipper.AccountNumber", "510087000");
            TestDb.Config("FedEx", "Test.Shipper.MeterNumber", "118000000");
            TestDb.Config("FedEx", "ShippingMethod", "11", "FedEx Ground");
            TestDb.Config("ABF", "Test.Shipper.SecureID", "SECURE");
            TestDb.Config("ABF", "LabelFormat", "4X6");
            TestDb.Config("ABF", "LabelNum", "1");
            TestDb.Config("ABF", "ShippingMethod", "LTL", "ABF Freight");
            TestDb.Config("UPS", "ShippingMethod", "03", "UPS Ground");
        }

        private static int TwoPlateOrder(string number, string shippingMethod)
        {
            int orderID = TestDb.Order(number, shippingMethod);
            int shirt = TestDb.Item("Shirt", 3.5m), boots = TestDb.Item("Boots", 4m);
            // LP1 weighs 2 × 3.5 + 4 = 11 and LP2 weighs 3.5, giving the 14.5 that the FedEx test
            // expects as the container's actual weight.
            TestDb.Plate(orderID, "LP1", shirt, 2, boots, 1);
            TestDb.Plate(orderID, "LP2", shirt, 1);
            return orderID;
        }

        private static string Printed(int orderID)
        {
            return File.ReadAllText((string)TestDb.Scalar(
                "SELECT p.DevicePath FROM Orders o JOIN Warehouse w ON w.WarehouseID = o.WarehouseID " +
                "JOIN Printer p ON p.PrinterID = w.ShippingLabelPrinterID WHERE o.OrderID = @p0", orderID));
        }

        [Fact]
        public void FedExOrderRecordsTrackingLabelsShippingInfoAndWeightAndPrintsEachLabel()
        {
            TestDb.Config("FedEx", "AutoShip", "true");
            int orderID = TwoPlateOrder("2001", "FedEx Ground");

            Assert.True(Ship.AutoShip(orderID));

            // Two distinct tracking numbers over plates with weight and cost set: each plate was
            // shipped and recorded on its own.
            Assert.Equal(2L, TestDb.Scalar("SELECT COUNT(DISTINCT TrackingNumber) FROM OrderLicensePlate WHERE Weight > 0 AND Cost > 0"));
            Assert.Equal(2L, TestDb.Scalar("SELECT COUNT(*) FROM ShippingLabel WHERE ContentType = 1 AND Image IS NOT NULL"));
            // The order takes the lowest plate tracking number and gets its weight, cost and
            // delivery date filled in.
            Assert.Equal(TestDb.Scalar("SELECT MIN(TrackingNumber) FROM OrderLicensePlate"),
                TestDb.Scalar("SELECT TrackingNumber FROM Orders WHERE ShipWeight > 0 AND ShipCost > 0 AND ShipDeliveryDate IS NOT NULL"));
            Assert.Equal(14.5f, TestDb.Scalar("SELECT ActualWeight FROM OrderContainer"));
            string printed = Printed(orderID);
            Assert.Equal(2, Regex.Matches(printed, "%PDF").Count);
            Assert.Contains("Report /ShippingLabel", printed);
            Assert.Contains("License plate 1", printed);
            Assert.Contains("License plate 2", printed);
        }

        [Fact]
        public void AbfOrderStoresBillsOfLadingAndPrintsOneLabel()
        {
            TestDb.Config("ABF", "AutoShip", "true");
            int orderID = TwoPlateOrder("2002", "ABF Freight");

            Assert.True(Ship.AutoShip(orderID));

            Assert.Equal(2L, TestDb.Scalar("SELECT COUNT(*) FROM ShippingLabel WHERE ContentType = 2"));
            // Both plates get a row of content type 2, and no row of another type exists.
            Assert.Equal(0L, TestDb.Scalar("SELECT COUNT(*) FROM ShippingLabel WHERE ContentType <> 2"));
            Assert.NotNull(TestDb.Scalar("SELECT BOLImage FROM Orders WHERE TrackingNumber IS NOT NULL"));
            // Only one document is printed although two rows are stored.
            Assert.Single(Regex.Matches(Printed(orderID), "%PDF"));
        }

        [Fact]
        public void OrderWithoutShippingMethodOrWithAutoShipOffShipsNothing()
        {
            TestDb.Config("FedEx", "AutoShip", "true");
            TestDb.Config("UPS", "AutoShip", "false");
            int withoutMethod = TwoPlateOrder("2003", null);
            int autoShipOff = TwoPlateOrder("2004", "UPS Ground");

            // AutoShip returns true for the UPS order with AutoShip off, though nothing is sent;
            // the order with no method returns false.
            Assert.False(Ship.AutoShip(withoutMethod));
            Assert.True(Ship.AutoShip(autoShipOff));

            Assert.Empty(TestDb.Server.Received);
            Assert.Equal(0L, TestDb.Scalar("SELECT COUNT(*) FROM OrderLicensePlate WHERE TrackingNumber IS NOT NULL"));
            // The printer file exists but holds nothing.
            Assert.Equal(string.Empty, Printed(autoShipOff));
        }

        [Fact]
        public void PrintingTwoCopiesWritesTheDocumentTwice()
        {
            int orderID = TwoPlateOrder("2005", null);
            int printerID = (int)TestDb.Scalar("SELECT ShippingLabelPrinterID FROM Warehouse");

            Ship.PrintShippingLabels(2, printerID, 2);

            string printed = Printed(orderID);
            Assert.Equal(2, Regex.Matches(printed, "License plate 2").Count);
            // The two halves are equal, so the second copy repeats the first exactly.
            Assert.Equal(printed.Substring(0, printed.Length / 2), printed.Substring(printed.Length / 2));
        }
    }
}
