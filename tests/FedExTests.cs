using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Xunit;
using Zenrovik.BusinessObjects;
using Zenrovik.WithoutWire.Common.Shippers;

namespace Shippers.Tests
{
    public class FedExTests
    {
        /// <summary>
        /// Static so the prefix is added once, by the static constructor, before any query; Sent
        /// builds its documents on this manager's name table.
        /// </summary>
        private static readonly XmlNamespaceManager Ns = new XmlNamespaceManager(new NameTable());

        static FedExTests()
        {
            Ns.AddNamespace("v", "http://fedex.com/ws/ship/v13");
        }

        public FedExTests()
        {
            TestDb.Reset();
            TestDb.Carrier("FedEx", "fedex/");
            TestDb.Contact("FedEx");
            foreach (var c in new[] { ("Key", "K1"), ("Password", "P1"), ("AccountNumber", "510051408"), ("MeterNumber", "1185") })
                TestDb.Config("FedEx", "Test.Shipper." + c.Item1, c.Item2);
            foreach (var c in new[] { ("Ground", "11"), ("Hold Ground", "11"), ("2Day", "2"), ("Overnight", "24"), ("Intl", "22") })
                TestDb.Config("FedEx", "ShippingMethod", c.Item2, c.Item1);
        }

        // An order with one license plate per list of item id, quantity, ...
        private static int Order(string number, string method, params int[][] plates)
        {
            int orderID = TestDb.Order(number, method);
            for (int i = 0; i < plates.Length; i++)
                TestDb.Plate(orderID, number + "-" + i, plates[i]);
            return orderID;
        }

        private static Shipment Shipment(int orderID)
        {
            // Loaded fresh from the database on each call, so changes made to the order beforehand
            // are picked up.
            Shipment shipment = Ship.GetShipmentInfo(orderID, TestDb.Container(orderID));
            shipment.Packages = Ship.GetPackages(orderID);
            return shipment;
        }

        private static ShippedShipmentInfo Send(Shipment shipment)
        {
            lock (TestDb.Server.Received) TestDb.Server.Received.Clear();
            return Ship.GetShipper("FedEx").Ship(shipment);
        }

        // The RequestedShipment of each FedEx request of the last Send.
        private static List<XmlNode> Sent()
        {
            lock (TestDb.Server.Received)
                return TestDb.Server.Received.Where(r => r.Path.StartsWith("/fedex/")).Select(r =>
                {
                    XmlDocument doc = new XmlDocument(Ns.NameTable);
                    doc.LoadXml(r.Body);
                    // Two levels of any element name sit above ProcessShipmentRequest, so the
                    // envelope's own names don't matter.
                    return doc.SelectSingleNode("/*/*/v:ProcessShipmentRequest/v:RequestedShipment", Ns);
                }).ToList();
        }

        private static IEnumerable<XmlNode> Nodes(XmlNode node, string path) =>
            node.SelectNodes("v:" + path.Replace("/", "/v:"), Ns).Cast<XmlNode>();

        private static string[] Texts(XmlNode node, string path) =>
            Nodes(node, path).Select(n => n.InnerText).ToArray();

        private static string Text(XmlNode node, string path) =>
            Texts(node, path).FirstOrDefault();

        [Fact]
        public void ThreePackagesShipUnderTheMasterWithSummedWeightAndCost()
        {
            int shirt = TestDb.Item("Shirt", 1.5m), boots = TestDb.Item("Boots", 4.2m);
            int orderID = Order("2001", "Overnight", new[] { shirt, 2 }, new[] { boots, 1 }, new[] { shirt, 1 });

            ShippedShipmentInfo ssi = Send(Shipment(orderID));

            List<XmlNode> sent = Sent();
            string master = ssi.Packages[0].TrackingNumber;
            Assert.Equal(3, sent.Count);
            // Only the first request lacks a master ID; the two after it carry the first package's
            // tracking number.
            Assert.Null(Text(sent[0], "MasterTrackingId"));
            Assert.Equal(new[] { master, master }, sent.Skip(1).Select(r => Text(r, "MasterTrackingId/TrackingNumber")));
            Assert.Equal(new[] { "1", "2", "3" }, sent.Select(r => Text(r, "RequestedPackageLineItems/SequenceNumber")));
            Assert.Equal("PRIORITY_OVERNIGHT", Text(sent[0], "ServiceType"));
            Assert.Null(Text(sent[0], "CustomsClearanceDetail"));
            foreach (ShippedPackageInfo package in ssi.Packages)
                Assert.Contains("FedEx " + package.TrackingNumber, Encoding.ASCII.GetString(package.Label));
            // Billed weights 3, 5 and 2 lb; overnight costs 30 + 4 a billed lb.
            Assert.Equal(new[] { 3f, 5f, 2f }, ssi.Packages.Select(p => p.Weight));
            Assert.Equal(master, ssi.Shipment.TrackingNumber);
            Assert.Equal(10f, ssi.Shipment.Weight);
            // Billed weights sum to 3 + 5 + 2 = 10, and the cost is 3 × 30 + 10 × 4 = 130.
            Assert.Equal(130f, ssi.Shipment.Cost);
            // The ship timestamp of the first request falls one day before the delivery date
            // returned.
            Assert.StartsWith(ssi.Shipment.DeliveryDate.AddDays(-1).ToString("yyyy-MM-dd"), Text(sent[0], "ShipTimestamp"));
        }

        [Fact]
        public void ResidentialGroundBecomesHomeDeliveryAndOtherServicesStay()
        {
            int shirt = TestDb.Item("Shirt", 1m), n = 0;
            // Both spellings of Residential mark the recipient as residential, but only Ground
            // changes service, to home delivery.
            foreach (var c in new[] { ("Ground", "Residential", "GROUND_HOME_DELIVERY"), ("2Day", "RESIDENTIAL", "FEDEX_2_DAY") })
            {
                // n++ gives the order numbers 2100 and 2101.
                int orderID = Order("210" + n++, c.Item1, new[] { shirt, 1 });
                TestDb.Attribute(orderID, "Delivery Point", c.Item2);

                Send(Shipment(orderID));

                XmlNode sent = Sent().Single();
                Assert.Equal(c.Item3, Text(sent, "ServiceType"));
                Assert.Equal("true", Text(sent, "Recipient/Address/Residential"));
            }
        }

        [Fact]
        public void InternationalRecipientGetsCommoditiesMergedByDescriptionCountryAndHarmonizedCode()
        {
            int shirt = TestDb.Item("Shirt", 1.5m), otherCode = TestDb.Item("Shirt", 1m, "CN", "6110"),
                otherCountry = TestDb.Item("Shirt", 1m, "VN"), twin = TestDb.Item("Shirt", 1m);
            int orderID = Order("2201", "Intl", new[] { shirt, 2, otherCode, 1 }, new[] { shirt, 3, otherCountry, 4, twin, 1 });
            TestDb.Scalar("UPDATE Orders SET Country = 'MX' WHERE OrderID = @p0", orderID);

            Send(Shipment(orderID));

            XmlNode sent = Sent().First();
            // The CN 6109 line merges shirt from both plates with twin, giving 2 + 3 + 1 = 6 units
            // and 2 pieces; the other two lines stay apart with 1 and 4 units.
            Assert.Equal(new[] { "Shirt CN 6109 6 2", "Shirt CN 6110 1 1", "Shirt VN 6109 4 1" },
                Nodes(sent, "CustomsClearanceDetail/Commodities").Select(c => string.Join(" ", Text(c, "Description"),
                    Text(c, "CountryOfManufacture"), Text(c, "HarmonizedCode"), Text(c, "Quantity"), Text(c, "NumberOfPieces"))));
            Assert.Equal("75.0", Text(Nodes(sent, "CustomsClearanceDetail/Commodities").First(), "CustomsValue/Amount"));
            // Both amounts come to 12.5 a unit: 6 × 12.5 = 75.0 for the first commodity and 11 ×
            // 12.5 = 137.5 for all of them.
            Assert.Equal("137.5", Text(Nodes(sent, "CustomsClearanceDetail").First(), "CustomsValue/Amount"));
        }

        [Fact]
        public void NullPackageEntryIsLeftOutOfWeightAndCustomsAsTheShipLoopSkipsIt()
        {
            int shirt = TestDb.Item("Shirt", 1.5m);
            int orderID = Order("2701", "Intl", new[] { shirt, 2 }, new[] { shirt, 1 });
            TestDb.Scalar("UPDATE Orders SET Country = 'MX' WHERE OrderID = @p0", orderID);
            Shipment shipment = Shipment(orderID);
            shipment.Packages = new[] { shipment.Packages[0], null, shipment.Packages[1] };

            ShippedShipmentInfo ssi = Send(shipment);

            List<XmlNode> sent = Sent();
            // The null package gets no request but keeps its place in the numbering, so the
            // sequence numbers are 1 and 3.
            Assert.Equal(new[] { "1", "3" }, sent.Select(r => Text(r, "RequestedPackageLineItems/SequenceNumber")));
            Assert.Null(ssi.Packages[1]);
            // Weight and customs count only the two real packages: 2 × 1.5 + 1.5 = 4.5 lb, and 3
            // units at 12.5 make 37.5.
            Assert.Equal("4.5", Text(sent[0], "TotalWeight/Value"));
            Assert.Equal("37.5", Text(Nodes(sent[0], "CustomsClearanceDetail").First(), "CustomsValue/Amount"));
        }

        [Fact]
        public void ThirdPartyBillingDistributorPaysOtherwiseTheShipperAccount()
        {
            int shirt = TestDb.Item("Shirt", 1m);
            foreach (var c in new[] { (true, "THIRD_PARTY", "630081440"), (false, "SENDER", "510051408") })
            {
                int distributorID = (int)TestDb.Scalar("INSERT INTO Distributor (IsThirdPartyBilling, AccountNumber) " +
                    "VALUES (@p0, '630081440') RETURNING DistributorID", c.Item1);
                int orderID = Order("230" + distributorID, "Ground", new[] { shirt, 1 });
                TestDb.Scalar("UPDATE Orders SET DistributorID = @p0 WHERE OrderID = @p1", distributorID, orderID);

                Send(Shipment(orderID));

                XmlNode sent = Sent().Single();
                Assert.Equal(c.Item2, Text(sent, "ShippingChargesPayment/PaymentType"));
                // Third-party billing bills the distributor's account; otherwise the sender's
                // account from the constructor's configuration pays.
                Assert.Equal(c.Item3, Text(sent, "ShippingChargesPayment/Payor/ResponsibleParty/AccountNumber"));
            }
        }

        [Fact]
        public void HoldAtLocationAndEmailNoticesAreRequestedAsSpecialServices()
        {
            int shirt = TestDb.Item("Shirt", 1m);
            Func<XmlNode, IEnumerable<string>> notices = sent => Nodes(sent, "SpecialServicesRequested/EMailNotificationDetail/Recipients")
                .Select(r => Text(r, "EMailNotificationRecipientType") + " " + Text(r, "EMailAddress") + " " + Text(r, "NotificationEventsRequested"));

            Send(Shipment(Order("2401", "Hold Ground", new[] { shirt, 1 })));

            // Hold Ground shares code 11 with Ground and still goes as plain ground service, but
            // it adds hold at location to the email notice.
            XmlNode hold = Sent().Single();
            Assert.Equal("FEDEX_GROUND", Text(hold, "ServiceType"));
            Assert.Equal(new[] { "EMAIL_NOTIFICATION", "HOLD_AT_LOCATION" }, Texts(hold, "SpecialServicesRequested/SpecialServiceTypes"));
            Assert.Equal("217-555-0199", Text(hold, "SpecialServicesRequested/HoldAtLocationDetail/PhoneNumber"));
            Assert.Equal("US", Text(hold, "SpecialServicesRequested/HoldAtLocationDetail/LocationContactAndAddress/Address/CountryCode"));
            Assert.Equal(new[] { "SHIPPER dock@example.com ON_EXCEPTION", "RECIPIENT buyer@example.com ON_SHIPMENT" }, notices(hold));

            int orderID = Order("2402", "Ground", new[] { shirt, 1 });
            // Emptying the order's notification email leaves only the shipper's notice.
            TestDb.Scalar("UPDATE Orders SET NotificationEmail = '' WHERE OrderID = @p0", orderID);
            Send(Shipment(orderID));

            XmlNode plain = Sent().Single();
            Assert.Equal(new[] { "EMAIL_NOTIFICATION" }, Texts(plain, "SpecialServicesRequested/SpecialServiceTypes"));
            Assert.Equal(new[] { "SHIPPER dock@example.com ON_EXCEPTION" }, notices(plain));
        }

        [Fact]
        public void ErrorReplyBecomesShipExceptionAndNoChildIsSent()
        {
            int shirt = TestDb.Item("Shirt", 1m);
            int orderID = Order("2501", "Ground", new[] { shirt, 1 }, new[] { shirt, 2 });
            TestDb.Scalar("UPDATE Orders SET ZipCode = '' WHERE OrderID = @p0", orderID);

            ShipException error = Assert.Throws<ShipException>(() => Send(Shipment(orderID)));

            Assert.Equal("Recipient postal code is required.", error.Message);
            // Only the first package's request went out, because the error stops the second from
            // being sent.
            Assert.Single(Sent());
        }

        [Fact]
        public void RefusesNoPackagesMoreThanHundredAndShipDatesBeyondTenDays()
        {
            int orderID = Order("2601", "Ground", new[] { TestDb.Item("Shirt", 1m), 1 });
            Shipment shipment = Shipment(orderID);
            // No packages and 101 copies of one package are both refused.
            foreach (Package[] packages in new[] { new Package[0], Enumerable.Repeat(shipment.Packages[0], 101).ToArray() })
            {
                shipment.Packages = packages;
                Assert.Throws<ShipException>(() => Send(shipment));
            }
            // A delivery date 11 days out is refused; Shipment is called again so that the new
            // date is read.
            TestDb.Scalar("UPDATE Orders SET DeliveryDate = @p0", DateTime.Today.AddDays(11));
            Assert.Throws<ShipException>(() => Send(Shipment(orderID)));
            // At 10 days out the shipment goes through, stamped with that date and requested as a
            // future day shipment.
            TestDb.Scalar("UPDATE Orders SET DeliveryDate = DeliveryDate - interval '1 day'");

            Send(Shipment(orderID));

            XmlNode sent = Sent().Single();
            Assert.StartsWith(DateTime.Today.AddDays(10).ToString("yyyy-MM-dd"), Text(sent, "ShipTimestamp"));
            Assert.Contains("FUTURE_DAY_SHIPMENT", Texts(sent, "SpecialServicesRequested/SpecialServiceTypes"));
        }
    }
}
