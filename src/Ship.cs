/*
 * Drives automatic shipping for an order and builds the data a carrier needs. GetShipper finds a
 * Shipper subclass in this assembly by class name and creates it through its non-public
 * parameterless constructor. AutoShip goes ahead when the order's "Shipping Method" attribute
 * resolves to a carrier with AutoShip on. It calls GetShipmentInfo for the order's first container
 * and GetPackages for the order's license plates, then hands both to the carrier's Ship. After
 * that it writes tracking data, labels and container weights back and prints labels. The remaining
 * helpers decide signature requirements and whether a shipment crosses a border.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Zenrovik.BusinessObjects;
using Zenrovik.WithoutWire.Warehouse.Library;
using Zenrovik.BusinessObjects.Shippers.Common;
using System.Linq;
using System.Configuration;
using Zenrovik.WithoutWire.Warehouse.Library.Structures;
using System.Data;
using Zenrovik.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
namespace Zenrovik.WithoutWire.Common.Shippers{
    public class Ship
    {
        /// <summary>
        /// Matches only types whose direct base type is Shipper and whose simple name equals
        /// shipperName exactly, so "abf" finds nothing while "ABF" builds an ABF. Returns null when
        /// nothing matches. Each call creates a fresh instance, so the constructor's configuration
        /// reads run again.
        /// </summary>
        public static Shipper GetShipper(string shipperName)
        {
            return Assembly.GetExecutingAssembly().GetTypes()
                .Where(classDef => classDef.BaseType == typeof(Shipper) && classDef.Name == shipperName)
                .Select(classDef => classDef.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[0], null).Invoke(null) as Shipper)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns true whenever a carrier was resolved, whether or not it auto-ships. With no
        /// carrier it checks FedEx instead and returns false only when FedEx exists and has
        /// AutoShip on. An exception from Ship reaches the caller before any database update runs.
        /// </summary>
        public static bool AutoShip(int orderID)
        {
            string shipperName = string.Empty;
            Shipper shipper = null;
            string shipMethodLocal = Order.GetOrderAttribute(orderID, "Shipping Method");

            // An empty attribute skips the carrier lookup and leaves shipper null for the FedEx
            // check at the end.
            if (shipMethodLocal != string.Empty)
            {
                shipperName = Shipping.GetDefaultShipperEntity(shipMethodLocal);
                shipper = GetShipper(shipperName);
            }

            if (shipper != null && shipper.AutoShip)
            {
                Order order = new Order();

                using (RefCountingDataReader rd = order.ListContainerIDs(orderID))
                {
                    // Only the first container row is read. Its ID selects the recipient and
                    // sender data, while the packages come from every license plate of the order.
                    if (rd.Read())
                    {
                        Int32 orderContainerID = Convert.ToInt32(rd.InnerReader["OrderContainerID"]);
                        Shipment shipment = GetShipmentInfo(orderID, orderContainerID);

                        /*Create Shipment*/                    
                        Package[] packages = GetPackages(orderID);

                        // GetPackages returns null when no license plate has quantity, and then
                        // nothing is shipped or updated.
                        if (packages != null)
                        {
                            shipment.Packages = packages;
                            ShippedShipmentInfo ssi = shipper.Ship(shipment);

                            int idx = 0;
                            // Pairs each shipped package with shipment.Packages by position, so
                            // the carrier must return packages in the order it was given; ABF
                            // fills info.Packages by the same index.
                            foreach (ShippedPackageInfo spi in ssi.Packages)
                            {
                                //Update License Plate with tracking numbers
                                LicensePlate.UpdateLicensePlateShippingInfo(shipment.Packages[idx].OrderLicensePlateID, spi.TrackingNumber, spi.DeliveryDate, spi.Weight, spi.Cost);
                                // ABF's per-package label is stored with content type BOL, and
                                // every other carrier's with Label.
                                int  labelType = shipper.Name.Equals("ABF", StringComparison.OrdinalIgnoreCase)? (int)ContentType.BOL: (int)ContentType.Label;
                                LicensePlate.InsertShippingLabel(shipment.Packages[idx].OrderLicensePlateID, spi.Label, labelType);

                                idx++;
                            }

                            //Update Container
                            Order.UpdateOrderShippingInfo(orderID, ssi.Shipment.TrackingNumber, ssi.Shipment.DeliveryDate, ssi.Shipment.Weight, ssi.Shipment.Cost, ssi.Shipment.imageBOL);
                            
                            //Update Container Weight
                            int lastContainer = 0;
                            // Writes each container's summed package weight once per run of equal
                            // OrderContainerIDs, with lastContainer starting at 0. Example:
                            // weights 10 and 5 in container 7 and 3 in container 8 store 15 for 7
                            // and 3 for 8. A container that shows up again later is summed over
                            // all its packages and gets the same total again.
                            foreach (Package package in shipment.Packages)
                            {
                                if (lastContainer != package.OrderContainerID)
                                {
                                    float sum = shipment.Packages.Where(licensePlate => licensePlate.OrderContainerID == package.OrderContainerID).Sum(licensePlate => licensePlate.Weight);
                                    OrderContainer.UpdateActualContainerWeight(package.OrderContainerID, sum);
                                    lastContainer = package.OrderContainerID;
                                }
                            }
                            //Print Shipping Labels
                            int defaultShippingLabelPrinterID = Order.GetDefaultShippingLabelPrinterID(orderID);
                            int numOfLabels = shipment.Packages.Length;
                            for (int labelIdx = 0; labelIdx < numOfLabels; labelIdx++)
                            {
                                PrintShippingLabels(shipment.Packages[labelIdx].OrderLicensePlateID, defaultShippingLabelPrinterID, 1);
                                //Only one label for ABF
                                if (shipper.Name.Equals("ABF", StringComparison.OrdinalIgnoreCase))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (shipper == null)
            {
                shipper = GetShipper("FedEx");
                return !(shipper != null && shipper.AutoShip);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Lets the order's shipping method choose the carrier.
        /// </summary>
        public static Shipment GetShipmentInfo(int orderID, int orderContainerID)
        {
            return GetShipmentInfo(orderID, orderContainerID, string.Empty);
        }

        /// <summary>
        /// Builds recipient and order data from the container's packing list and order summary,
        /// then sender data from the carrier's configuration. A non-empty shipperName overrides the
        /// default carrier for the shipping method. It must name a class GetShipper can find,
        /// because that carrier supplies the sender fields and the signature default.
        /// </summary>
        public static Shipment GetShipmentInfo(int orderID, int orderContainerID, string shipperName)
        {
            string shippingMethod = Order.GetOrderAttribute(orderID, "Shipping Method");

            if (shipperName == string.Empty)
            {
                shipperName = Shipping.GetDefaultShipperEntity(shippingMethod);
            }

            Shipper shipper = GetShipper(shipperName);
            
            Shipment shipment = new Shipment();
            bool canadaOrder = false;


            string deliveryPoint = Order.GetOrderAttribute(orderID, "Delivery Point");

            OrderContainerRealTime ocrt = OrderContainerRealTime.GetOrderContainerRealTime(orderContainerID);

            // The summary is read for the order ID stored on the container record. When no summary
            // row exists, shipment.Order and Recipient are not filled.
            using (RefCountingDataReader rdr = new Order().GetOrderSummary(ocrt.OrderID))
            {
                if (rdr.Read())
                {
                    PackingList packingList = PackingList.GetPackingList(orderContainerID);
                    shipment.TransactionId = ocrt.OrderNumber;

                    shipment.Order = new OrderData();
                    shipment.Order.InvoiceNumber = ocrt.VendorShipmentNumber;
                    shipment.Order.CustomerReferenceNumber = packingList.CustomerNumber;
                    shipment.Order.PurchaseOrderNumber = packingList.PurchaseOrderNumber;
                    shipment.Order.BillingCode = packingList.BillingCode;
                    shipment.Order.CustomerClass = packingList.CustomerClass;
                    shipment.Order.DeliveryDate = packingList.DeliveryDate;
                    shipment.Order.DeliveryPoint = deliveryPoint;
                    shipment.Order.SignatureRequirement = GetSignatureRequirement(orderID, shipper);

                    // Looks up the carrier-specific code for the local shipping method by shipper
                    // name. When that code is empty, ShippingMethod and its description stay
                    // unset.
                    string carrierShippingMethod = Zenrovik.BusinessObjects.Configuration.GetConfigByCode<string>(shipperName, "ShippingMethod", shippingMethod);

                    if (carrierShippingMethod != string.Empty)
                    {
                        shipment.Order.ShippingMethod = carrierShippingMethod;
                        shipment.Order.ShippingMethodDesc = shippingMethod;
                    }

                    // A warehouse name containing "CANADA" (case-sensitive) makes the sender
                    // country "Canada"; this method sets no sender country otherwise.
                    if(rdr.InnerReader["WarehouseName"].ToString().Contains("CANADA"))
                        canadaOrder = true; 

                    shipment.Recipient = new ShipPerson();
                    shipment.Recipient.Company = rdr.InnerReader["CustomerName"].ToString();
                    shipment.Recipient.Name = packingList.Name;
                    shipment.Recipient.Address1 = packingList.Address1;
                    shipment.Recipient.Address2 = packingList.Address2;
                    shipment.Recipient.City = packingList.City;
                    shipment.Recipient.State = packingList.State;
                    shipment.Recipient.ZipCode = packingList.ZipCode;
                    shipment.Recipient.Country = packingList.Country;
                    shipment.Recipient.Phone = packingList.Phone;
                    shipment.Recipient.Email = rdr.InnerReader["NotificationEmail"].ToString();
                    // Moves a lone second address line up, so Address1 "" with Address2 "Suite 4"
                    // becomes "Suite 4" and "". If both are empty, nothing changes.
                    if (shipment.Recipient.Address1 == string.Empty)
                    {
                        //Move Address2 is Address1 is blank
                        shipment.Recipient.Address1 = shipment.Recipient.Address2;
                        shipment.Recipient.Address2 = string.Empty;
                    }
                }
            }
            shipment.Shipper = new ShipPerson();
            //Classification
            string classification = string.Empty;
            // A customer class adds a key suffix: class "Retail" reads "Shipper.Name.Retail" and
            // the like before the plain keys.
            if (shipment.Order.CustomerClass != string.Empty)
            {
                classification = "." + shipment.Order.CustomerClass;
            }

            for (int i = 0; i < 2; i++)
            {
                shipment.Shipper.Name = shipper.GetConfigValue<string>("Shipper.Name" + classification);
                shipment.Shipper.Company = shipper.GetConfigValue<string>("Shipper.Company" + classification);
                shipment.Shipper.Email = shipper.GetConfigValue<string>("Shipper.Email" +  classification);
                shipment.Shipper.Phone = shipper.GetConfigValue<string>("Shipper.Phone" +  classification);
                shipment.Shipper.Address1 = shipper.GetConfigValue<string>("Shipper.Address1" +  classification);
                shipment.Shipper.Address2 = shipper.GetConfigValue<string>("Shipper.Address2" +  classification);
                shipment.Shipper.City = shipper.GetConfigValue<string>("Shipper.City" +  classification);
                shipment.Shipper.State = shipper.GetConfigValue<string>("Shipper.State" +  classification);
                shipment.Shipper.ZipCode = shipper.GetConfigValue<string>("Shipper.ZipCode" +  classification);
                if(canadaOrder)
                    shipment.Shipper.Country = "Canada";

                // Stops after the first pass when no suffix was used or a sender name was found.
                // Otherwise the second pass reads every field again without the suffix, so a class
                // with no configured sender falls back to the default sender.
                if (classification == string.Empty || shipment.Shipper.Name != string.Empty)
                {
                    break;
                }
                //Couldn't find config with used classification, start over
                classification = string.Empty;
            }
            return shipment;
        }


        /// <summary>
        /// Returns one Package per license plate with positive TotalQuantity, in list order. The
        /// result is null, never an empty array, when there are none.
        /// </summary>
        public static Package[] GetPackages(int orderID)
        {
            List<BatchPickingContainerLicensePlateInfo> licensePlates = Order.ListOrderLicensePlates(orderID);
            if (licensePlates != null)
            {
                licensePlates = licensePlates.Where(lp => lp.TotalQuantity > 0).ToList();
                if (licensePlates.Count != 0)
                {
                    int arrayLength = licensePlates.Count;

                    Package[] packages = new Package[arrayLength];

                    for (int i = 0; i < arrayLength; i++)
                    {
                        packages[i] = new Package();
                        packages[i].LPNumber = licensePlates[i].BinNumber;
                        packages[i].OrderLicensePlateID = licensePlates[i].OrderLicensePlateID;
                        packages[i].OrderContainerID = licensePlates[i].OrderContainerID;
                        packages[i].LPDetailsInfos = ItemBin.ListLpDetails(licensePlates[i].BinID);
                        // Weight is the sum of gross weight times quantity over the plate's items:
                        // 3 items of 2.5 plus 1 item of 10 give 17.5.
                        packages[i].Weight = Convert.ToSingle(packages[i].LPDetailsInfos.Sum(item => item.GrossWeight * item.Quantity));
                        // Every package gets the same insured value of 100.
                        packages[i].InsuredValue = 100;
                    }

                    return packages;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the domain credentials and the reporting services URL from app settings and passes
        /// them with the plate, printer and copy count to Print.PrintShippingLabel.
        /// </summary>
        public static void PrintShippingLabels(int licensePlateID, int printerID, int numOfCopies)
        {
            string domainUserName = ConfigurationManager.AppSettings.Get("DomainUser"),
            domainName = ConfigurationManager.AppSettings.Get("DomainName"),
            domainPassword = ConfigurationManager.AppSettings.Get("Pwd"),
            reportServerLocation = ConfigurationManager.AppSettings.Get("ReportingServicesURL");

            Print print = new Print();

            print.PrintShippingLabel(licensePlateID, printerID, domainUserName, domainName, domainPassword, reportServerLocation, numOfCopies);
        }

        protected static SignatureRequirement GetSignatureRequirement(int orderID, Shipper shipper)
        {
            // An "Alcohol" attribute equal to "true" in any letter case forces Indirect. Any other
            // value uses the carrier's configured "Default.SignatureRequirement".
            string alcohol = Order.GetOrderAttribute(orderID, "Alcohol");

            if (String.Compare(alcohol, "true", true) == 0)
                return SignatureRequirement.Indirect;
            else
                return Zenrovik.BusinessObjects.Configuration.GetConfigValue<SignatureRequirement>(shipper, "Default.SignatureRequirement");
        }

        /// <summary>
        /// Identifies whether a shipment is international, based on the recipient country
        /// </summary>
        /// <param name="country">The recipient's country</param>
        /// <returns>False if the country is empty, US or USA, otherwise true</returns>
        public static bool IsInternationalShipment(string country)
        {
            // Comparison is exact and case-sensitive, so "us" or "Usa" count as international,
            // unlike the two-country overload, which upper-cases.
            if (String.IsNullOrEmpty(country)
                || country == "US" || country == "USA")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Identifies whether a shipment is local or international, based on whether the shipper & recipient countries match
        /// </summary>
        /// <param name="shipperCountry">The shipper's country</param>
        /// <param name="recipientCountry">The recipient's country</param>
        /// <returns>False if both countries are empty, or both parse to US or both parse to CA. True otherwise</returns>
        public static bool IsInternationalShipment(string shipperCountry, string recipientCountry)
        {
            // "US" and "USA" parse to US, "CA" and "Canada" to CA, in any case; only one of the two
            // being empty is international.
            if ((String.IsNullOrEmpty(shipperCountry) && String.IsNullOrEmpty(recipientCountry)) //if both are empty, treat as local
                || (!String.IsNullOrEmpty(shipperCountry) && !String.IsNullOrEmpty(recipientCountry)
                    && ((new[] { "US", "USA" }.Contains(shipperCountry.ToUpper()) && new[] { "US", "USA" }.Contains(recipientCountry.ToUpper()))
                        || (new[] { "CA", "CANADA" }.Contains(shipperCountry.ToUpper()) && new[] { "CA", "CANADA" }.Contains(recipientCountry.ToUpper())))))
            {
                // Examples: ("usa", "US") and ("Canada", "ca") are local; ("US", "Canada") is
                // international.
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
