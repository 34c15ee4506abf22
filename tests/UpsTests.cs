/*
 * Drives the UPS shipper end to end against the carrier server TestDb runs: normal and Mail
 * Innovations shipping, error replies, debug logging and voiding. The constructor wipes the
 * database before each test and stores the UPS credentials and contact. The Order helper adds the
 * service code and one license plate per weight, Shipment joins the order's shipment information
 * with its packages, and ShipOrder hands that to the UPS shipper.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;
using Zenrovik.BusinessObjects;
using Zenrovik.WithoutWire.Common.Shippers;

namespace Shippers.Tests
{
    public class UpsTests
    {
        public UpsTests()
        {
            TestDb.Reset();
            TestDb.Carrier("UPS", "ups/");
            TestDb.Contact("UPS");
            TestDb.Config("UPS", "Shipper.UserId", "user");
            TestDb.Config("UPS", "Shipper.Password", "secret");
            TestDb.Config("UPS", "Shipper.AccessLicenseNumber", "LIC123");
            TestDb.Config("UPS", "Shipper.ShipperNumber", "A1B2C3");
        }

        /// <summary>
        /// An order shipped by the UPS service code, with one license plate per weight (one item each).
        /// </summary>
        private static int Order(string number, string serviceCode, params decimal[] weights)
        {
            // The service code is stored under the description Method plus code, and the order's
            // Shipping Method attribute uses that same description, so the shipment resolves to
            // this code.
            TestDb.Config("UPS", "ShippingMethod", serviceCode, "Method " + serviceCode);
            int orderID = TestDb.Order(number, "Method " + serviceCode);
            for (int i = 0; i < weights.Length; i++)
                TestDb.Plate(orderID, number + "-LP" + i, TestDb.Item("Item " + i, weights[i]), 1);
            return orderID;
        }

        private static Shipment Shipment(int orderID)
        {
            Shipment shipment = Ship.GetShipmentInfo(orderID, TestDb.Container(orderID));
            // Packages are set from the order's license plates before the shipment reaches the
            // shipper.
            shipment.Packages = Ship.GetPackages(orderID);
            return shipment;
        }

        private static ShippedShipmentInfo ShipOrder(int orderID)
        {
            return Ship.GetShipper("UPS").Ship(Shipment(orderID));
        }

        [Fact]
        public void ShipGivesATrackingNumberAndRotatedGifLabelPerPackageWithAcceptWeightAndCostAndTrackDate()
        {
            ShippedShipmentInfo ssi = ShipOrder(Order("2001", "03", 5m, 1.2m));

            Assert.Equal(2, ssi.Packages.Length);
            // Every tracking number begins with 1Z, the configured shipper number A1B2C3 and the
            // service code 03; the shipment takes the first package's number.
            Assert.All(ssi.Packages, p => Assert.StartsWith("1ZA1B2C303", p.TrackingNumber));
            Assert.NotEqual(ssi.Packages[0].TrackingNumber, ssi.Packages[1].TrackingNumber);
            Assert.Equal(ssi.Packages[0].TrackingNumber, ssi.Shipment.TrackingNumber);
            foreach (ShippedPackageInfo package in ssi.Packages)
                using (Image label = Image.FromStream(new MemoryStream(package.Label)))
                {
                    Assert.Equal(ImageFormat.Gif, label.RawFormat);
                    Assert.Equal(120, label.Width);
                    Assert.Equal(240, label.Height);
                }
            Assert.Equal(7f, ssi.Shipment.Weight);   // ceiling of 6.2 lb
            Assert.Equal(21.25f, ssi.Shipment.Cost); // 2 x 8 + 7 x 0.75
            Assert.Equal(DateTime.Today.AddDays(5), ssi.Shipment.DeliveryDate);
        }

        [Fact]
        public void MailInnovationsTakesPicNumbersTheFirstPackageWeightAndToday()
        {
            // Service M4 takes the Mail Innovations path, where each package reports the first
            // package's weight, 5, instead of its own, and the cost is 0.
            ShippedShipmentInfo ssi = ShipOrder(Order("2002", "M4", 5m, 1.2m));

            Assert.Equal(2, ssi.Packages.Length);
            Assert.All(ssi.Packages, p =>
            {
                Assert.StartsWith("92748", p.TrackingNumber);
                Assert.Equal(22, p.TrackingNumber.Length);
                Assert.Equal(5f, p.Weight);
                Assert.Equal(DateTime.Today, p.DeliveryDate);
            });
            Assert.NotEqual(ssi.Packages[0].TrackingNumber, ssi.Packages[1].TrackingNumber);
            Assert.Equal(ssi.Packages[0].TrackingNumber, ssi.Shipment.TrackingNumber);
            Assert.Equal(5f, ssi.Shipment.Weight);
            Assert.Equal(0f, ssi.Shipment.Cost);
            Assert.Equal(DateTime.Today, ssi.Shipment.DeliveryDate);
        }

        [Fact]
        public void ErrorRepliesAndFutureDeliveryDatesBecomeShipExceptions()
        {
            // An empty ship-to zip code makes the carrier reply with an error, whose description
            // and element path form the exception message.
            int noZip = Order("2003", "03", 2m);
            TestDb.Scalar("UPDATE Orders SET ZipCode = '' WHERE OrderID = @p0", noZip);
            ShipException e = Assert.Throws<ShipException>(() => ShipOrder(noZip));
            Assert.Equal("Missing or invalid ship to postal code: ShipTo/Address/PostalCode", e.Message);

            // The deleted license number stays gone for the rest of this test, including the
            // future-dated order below.
            TestDb.Scalar("DELETE FROM Configuration WHERE Key = 'Shipper.AccessLicenseNumber'");
            e = Assert.Throws<ShipException>(() => ShipOrder(Order("2004", "02", 2m)));
            Assert.Equal("Invalid Access License number", e.Message);

            int future = Order("2005", "01", 2m);
            // A delivery date of tomorrow is rejected; the unchanged received-request count shows
            // the check happens before any request reaches the server.
            TestDb.Scalar("UPDATE Orders SET DeliveryDate = @p0 WHERE OrderID = @p1", DateTime.Today.AddDays(1), future);
            int requests = TestDb.Server.Received.Count;
            e = Assert.Throws<ShipException>(() => ShipOrder(future));
            Assert.Equal("Future shipments are not supported", e.Message);
            Assert.Equal(requests, TestDb.Server.Received.Count);
        }

        [Fact]
        public void DebugWritesEachRequestAndResponseToLogDirectory()
        {
            // A unique directory keeps runs apart; the trailing slash is needed because file names
            // are appended to it by plain concatenation.
            string directory = Path.Combine(Path.GetTempPath(), "upslog-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(directory);
            try
            {
                TestDb.Config("UPS", "Debug", "true");
                TestDb.Config("UPS", "LogDirectory", directory);
                ShippedShipmentInfo ssi = ShipOrder(Order("2006", "03", 2m));
                // The void is logged under its reference, R-2006, which names its request and
                // response files.
                Ship.GetShipper("UPS").Void("R-2006", ssi.Shipment.TrackingNumber);

                string[] files = Directory.GetFiles(directory).Select(Path.GetFileName).ToArray();
                foreach (string action in new[] { "ShipConfirm", "ShipAccept", "Track" })
                {
                    // Each of ShipConfirm, ShipAccept and Track must leave exactly one request
                    // file and one response file starting with the action name, and each response
                    // must report status 1.
                    string request = File.ReadAllText(directory + Assert.Single(files, f => f.StartsWith(action + " ") && f.EndsWith(" Request.xml")));
                    string response = File.ReadAllText(directory + Assert.Single(files, f => f.StartsWith(action + " ") && f.EndsWith(" Response.xml")));
                    Assert.Contains("RequestAction>" + action + "<", request);
                    Assert.Contains("<ResponseStatusCode>1</ResponseStatusCode>", response);
                }
                Assert.Single(files, f => f.StartsWith("Shipping Label #") && f.EndsWith("(1 of 1).gif"));
                Assert.Contains(ssi.Shipment.TrackingNumber, File.ReadAllText(directory + "R-2006 Request.xml"));
                Assert.Contains("VoidShipmentResponse", File.ReadAllText(directory + "R-2006 Response.xml"));
            }
            finally
            {
                // Deleted recursively so the log files do not outlive the test, even when an
                // assertion fails.
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void VoidSucceedsForAnAcceptedShipmentAndReturnsTheErrorForAnUnknownOne()
        {
            string trackingNumber = ShipOrder(Order("2007", "03", 2m)).Shipment.TrackingNumber;
            Shipper ups = Ship.GetShipper("UPS");

            XmlDocument voided = new XmlDocument();
            voided.LoadXml(ups.Void("R-2007", trackingNumber));
            Assert.Equal("1", voided.SelectSingleNode("/VoidShipmentResponse/Status/StatusCode/Code").InnerText);

            XmlDocument unknown = new XmlDocument();
            // Voiding the same tracking number a second time finds nothing to void and comes back
            // as an error reply with status 0, not as an exception.
            unknown.LoadXml(ups.Void("R-2007", trackingNumber));
            Assert.Equal("0", unknown.SelectSingleNode("//Response/ResponseStatusCode").InnerText);
            Assert.Equal("No shipment found to void for " + trackingNumber,
                unknown.SelectSingleNode("//Response/Error/ErrorDescription").InnerText);
        }
    }
}
