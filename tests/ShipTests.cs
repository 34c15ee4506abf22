/*
 * Checks Ship's static entry points against rows TestDb writes into the database: carrier lookup
 * by name, building a Shipment from an order, turning license plates into packages, the
 * international check, and each carrier's shipping methods. The constructor runs before every
 * test, wiping the tables and registering the three carriers, so each test adds only the
 * configuration and orders it needs.
 */
using System.Collections.Generic;
using Xunit;
using Zenrovik.BusinessObjects;
using Zenrovik.WithoutWire.Common.Shippers;
using Zenrovik.WithoutWire.Common.Shippers.Actual_Shippers.ABF;

namespace Shippers.Tests
{
    public class ShipTests
    {
        public ShipTests()
        {
            TestDb.Reset();
            TestDb.Carrier("FedEx", "fedex/");
            TestDb.Carrier("UPS", "ups/");
            TestDb.Carrier("ABF", "abf/");
        }

        [Fact]
        public void GetShipperFindsEachCarrierByNameAndNoOther()
        {
            Assert.IsType<FedEx>(Ship.GetShipper("FedEx"));
            Assert.IsType<UPS>(Ship.GetShipper("UPS"));
            Assert.IsType<ABF>(Ship.GetShipper("ABF"));
            // A name outside the three carriers gives null rather than an exception.
            Assert.Null(Ship.GetShipper("DHL"));
        }

        [Fact]
        public void GetShipmentInfoTakesRecipientFromPackingListAndShipperFromCustomerClassSettings()
        {
            // The row's code, Ground, matches the order's Shipping Method attribute, so the method
            // resolves to 92; only FedEx rows exist here and no shipper name is passed below.
            TestDb.Config("FedEx", "ShippingMethod", "92", "Ground");
            TestDb.Config("FedEx", "Shipper.Name.Retail", "Retail Desk");
            TestDb.Config("FedEx", "Shipper.City.Retail", "Reno");
            TestDb.Config("FedEx", "Shipper.Name", "Plain Desk");
            int orderID = TestDb.Order("1001", "Ground");
            // A blank Address1 is expected to pull Address2 up into its place, and the Retail
            // class selects the keys ending in .Retail over the plain Shipper.Name.
            TestDb.Scalar("UPDATE Orders SET CustomerClass = 'Retail', Address1 = '' WHERE OrderID = @p0", orderID);
            // With Alcohol set, the expected signature requirement is Indirect.
            TestDb.Attribute(orderID, "Alcohol", "TRUE");
            TestDb.Attribute(orderID, "Delivery Point", "Residential");

            Shipment shipment = Ship.GetShipmentInfo(orderID, TestDb.Container(orderID));

            Assert.Equal("1001", shipment.TransactionId);
            Assert.Equal("INV-1001", shipment.Order.InvoiceNumber);
            Assert.Equal("PO-5", shipment.Order.PurchaseOrderNumber);
            Assert.Equal("92", shipment.Order.ShippingMethod);
            Assert.Equal("Ground", shipment.Order.ShippingMethodDesc);
            Assert.Equal("Residential", shipment.Order.DeliveryPoint);
            Assert.Equal(SignatureRequirement.Indirect, shipment.Order.SignatureRequirement);
            Assert.Equal("Acme Retail", shipment.Recipient.Company);
            Assert.Equal("Jane Roe", shipment.Recipient.Name);
            Assert.Equal("Suite 2", shipment.Recipient.Address1);
            Assert.Equal(string.Empty, shipment.Recipient.Address2);
            Assert.Equal("buyer@example.com", shipment.Recipient.Email);
            Assert.Equal("Retail Desk", shipment.Shipper.Name);
            Assert.Equal("Reno", shipment.Shipper.City);
            Assert.Equal(string.Empty, shipment.Shipper.Country);
        }

        [Fact]
        public void GetShipmentInfoFallsBackToPlainShipperSettingsAndMarksCanadianWarehouse()
        {
            // Wholesale has no class-specific keys, so the plain Shipper.Name applies; the CANADA
            // EAST warehouse gives the shipper country Canada.
            TestDb.Config("UPS", "Shipper.Name", "Plain Desk");
            TestDb.Config("UPS", "Default.SignatureRequirement", "Adult");
            int orderID = TestDb.Order("1002", "Overnight", "CANADA EAST");
            TestDb.Scalar("UPDATE Orders SET CustomerClass = 'Wholesale' WHERE OrderID = @p0", orderID);

            Shipment shipment = Ship.GetShipmentInfo(orderID, TestDb.Container(orderID), "UPS");

            Assert.Equal("Plain Desk", shipment.Shipper.Name);
            Assert.Equal("Canada", shipment.Shipper.Country);
            Assert.Equal(SignatureRequirement.Adult, shipment.Order.SignatureRequirement);
            Assert.Equal("5 Elm St", shipment.Recipient.Address1);
            // Overnight has no ShippingMethod row, so the code comes back empty rather than
            // failing.
            Assert.Equal(string.Empty, shipment.Order.ShippingMethod);
        }

        [Fact]
        public void GetPackagesWeighsPlatesAndDropsEmptyOnes()
        {
            int orderID = TestDb.Order("1003", null);
            int shirt = TestDb.Item("Shirt", 3.5m), boots = TestDb.Item("Boots", 4m);
            // LP1 weighs 3.5 x 2 + 4 x 1 = 11; LP2 holds zero shirts and yields no package.
            int plate = TestDb.Plate(orderID, "LP1", shirt, 2, boots, 1);
            TestDb.Plate(orderID, "LP2", shirt, 0);

            Package[] packages = Ship.GetPackages(orderID);

            Package package = Assert.Single(packages);
            Assert.Equal(11f, package.Weight);
            Assert.Equal("LP1", package.LPNumber);
            Assert.Equal(plate, package.OrderLicensePlateID);
            Assert.Equal(TestDb.Container(orderID), package.OrderContainerID);
            Assert.Equal(2, package.LPDetailsInfos.Count);
            Assert.Equal(100f, package.InsuredValue);
        }

        [Fact]
        public void GetPackagesIsNullWhenNoPlateHasQuantity()
        {
            int orderID = TestDb.Order("1004", null);
            TestDb.Plate(orderID, "LP1", TestDb.Item("Shirt", 1m), 0);

            // When every plate is empty the result is null, not an empty array.
            Assert.Null(Ship.GetPackages(orderID));
        }

        [Fact]
        public void IsInternationalShipmentComparesCountries()
        {
            // With one argument the country is compared with the US: empty and USA are domestic,
            // MX is foreign.
            Assert.False(Ship.IsInternationalShipment(""));
            Assert.False(Ship.IsInternationalShipment("USA"));
            Assert.True(Ship.IsInternationalShipment("MX"));

            // With two, the code and the name of one country match (US and USA, CA and Canada); an
            // empty destination against US is foreign, while empty against null is not.
            Assert.False(Ship.IsInternationalShipment("", null));
            Assert.False(Ship.IsInternationalShipment("US", "USA"));
            Assert.False(Ship.IsInternationalShipment("CA", "Canada"));
            Assert.True(Ship.IsInternationalShipment("US", "CA"));
            Assert.True(Ship.IsInternationalShipment("US", ""));
        }

        [Fact]
        public void EachCarrierListsItsShippingMethodsAndFallsBackToTheDefault()
        {
            // Each carrier reads the keys under its own name; the row's code keys the dictionary,
            // and a code without a row, Freight, falls back to ShippingMethodDefault.
            foreach (string name in new[] { "FedEx", "UPS", "ABF" })
            {
                TestDb.Config(name, "ShippingMethod", name + "-ground", "Ground");
                TestDb.Config(name, "ShippingMethodDefault", name + "-default");
                Shipper shipper = Ship.GetShipper(name);

                Dictionary<string, string> methods = shipper.GetShippingMethods();

                Assert.Single(methods);
                Assert.Equal(name + "-ground", methods["Ground"]);
                Assert.Equal(name + "-ground", shipper.GetDefaultShipMethod("Ground"));
                Assert.Equal(name + "-default", shipper.GetDefaultShipMethod("Freight"));
            }
        }
    }
}
