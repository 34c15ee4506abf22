using System.Linq;
using System.Text;
using Xunit;
using Zenrovik.BusinessObjects;
using Zenrovik.WithoutWire.Common.Shippers;
using Zenrovik.WithoutWire.Common.Shippers.Actual_Shippers.ABF;

namespace Shippers.Tests
{
    public class AbfTests
    {
        private readonly int orderID;

        public AbfTests()
        {
            TestDb.Reset();
            TestDb.Carrier("ABF", "abf/");
            TestDb.Contact("ABF");
            TestDb.Config("ABF", "Test.Shipper.SecureID", "abf-secret");
            TestDb.Config("ABF", "LabelFormat", "4");
            TestDb.Config("ABF", "LabelNum", "2");
            // The order gets no shipping method; Build names the carrier to GetShipmentInfo
            // instead.
            orderID = TestDb.Order("3001", null);
        }

        /// <summary>The order's shipment as the program builds it, with one package a plate.</summary>
        private Shipment Build(int plates)
        {
            int item = TestDb.Item("Crate", 40m);
            for (int i = 1; i <= plates; i++)
                TestDb.Plate(orderID, "LP" + i, item, 2);
            Shipment shipment = Ship.GetShipmentInfo(orderID, TestDb.Container(orderID), "ABF");
            shipment.Packages = Ship.GetPackages(orderID);
            return shipment;
        }

        private static void Refused(Shipment shipment, string message)
        {
            Assert.Equal(message, Assert.Throws<ShipException>(() => Ship.GetShipper("ABF").Ship(shipment)).Message);
        }

        private static void AssertPdf(byte[] pdf, string title, string pro)
        {
            string text = Encoding.ASCII.GetString(pdf);
            Assert.StartsWith("%PDF", text);
            // Pdf.Document writes each line as a parenthesized string literal, so searching with
            // the parentheses matches whole lines; a title holding parentheses or backslashes
            // would be escaped and not match.
            Assert.Contains("(" + title + ")", text);
            Assert.Contains("(PRO number " + pro + ")", text);
            // Fixed at 2, so this helper only fits the two-plate shipment of the first test.
            Assert.Contains("(Handling units 2)", text);
        }

        [Fact]
        public void ShipsTwoPackagesUnderOneProNumberWithLabelOnEachAndBolOnShipment()
        {
            ShippedShipmentInfo ssi = Ship.GetShipper("ABF").Ship(Build(2));

            string pro = ssi.Shipment.TrackingNumber;
            Assert.NotEqual(string.Empty, pro);
            Assert.Equal(2, ssi.Packages.Length);
            foreach (ShippedPackageInfo package in ssi.Packages)
            {
                // Every package carries the shipment's PRO number rather than a number of its own.
                Assert.Equal(pro, package.TrackingNumber);
                AssertPdf(package.Label, "Shipping label", pro);
            }
            AssertPdf(ssi.Shipment.imageBOL, "Bill of lading", pro);
            string query;
            lock (TestDb.Server.Received)
                query = TestDb.Server.Received.Single(r => r.Path == "/abf/").Query;
            Assert.StartsWith("?ID=abf-secret&", query);
            Assert.Contains("&HN1=1&", query);
            Assert.Contains("&HN2=1&", query);
            // One HN parameter per package, each set to 1, and none past the second.
            Assert.DoesNotContain("&HN3=", query);
        }

        [Fact]
        public void CarrierErrorsBecomeShipExceptionsAndThoseNamingTheConsigneeGetTheAddress()
        {
            TestDb.Scalar("UPDATE Orders SET ZipCode = '' WHERE OrderID = @p0", orderID);
            Shipment shipment = Build(1);

            // An emptied zip code gets a consignee error that names the address, ending in a space
            // after the state.
            Refused(shipment, "Consignee zip code is missing for Consignee Acme Retail: 5 Elm St Suite 2 Springfield IL ");

            TestDb.Scalar("DELETE FROM Configuration WHERE Key = 'Test.Shipper.SecureID'");
            // The shipment still has no zip code, yet the missing-ID message is the one expected.
            Refused(shipment, "The ID is missing.");
        }

        [Fact]
        public void RefusesBeforeSendingWithoutLabelSettingsOrWithNoneOrOver15Packages()
        {
            Shipment shipment = Build(1);
            Package[] one = shipment.Packages;

            shipment.Packages = new Package[0];
            Refused(shipment, "no packages specified");
            // The same package repeated 16 times, since only the count matters for this refusal.
            shipment.Packages = Enumerable.Repeat(one[0], 16).ToArray();
            Refused(shipment, "too many packages specified");

            shipment.Packages = one;
            TestDb.Scalar("DELETE FROM Configuration WHERE Key = 'LabelNum'");
            Refused(shipment, "Label Number not configured");
            TestDb.Scalar("DELETE FROM Configuration WHERE Key = 'LabelFormat'");
            // With both settings gone the format message wins, so the format is checked before the
            // number.
            Refused(shipment, "Label Format not configured");

            lock (TestDb.Server.Received)
                Assert.Empty(TestDb.Server.Received);
        }
    }
}
