/*
 * Builds UPS shipment requests from a Shipment, posts them as XML over HTTP, and turns the replies
 * into tracking numbers, costs, delivery dates and rotated GIF labels; it can also void a shipment
 * by its identification number. Ship makes three calls in a fixed order: ShipConfirm, then
 * ShipAccept carrying the digest from the confirm reply, then a best-effort Track that reads the
 * scheduled delivery date. Each call goes through InvokeUPSService, which serializes the request
 * object, puts the AccessRequest XML in front of it, posts both with TransmitXml and deserializes
 * the reply into the type asked for. The endpoint, user id and password sit in static fields set
 * by the constructor, so all instances share them. _shipCounter numbers the debug files that the
 * Log overloads write when IsDebug is on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Zenrovik.BusinessObjects;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;

namespace Zenrovik.WithoutWire.Common.Shippers
{
    public class UPS : Shipper
    {
        /// <summary>
        /// Cache of the "ShippingMethod" configuration dictionary, filled lazily by
        /// LoadShippingMethods. GetDefaultShipMethod only finds entries here after
        /// GetShippingMethods has run at least once; before that every lookup falls back to the
        /// default key.
        /// </summary>
        private static Dictionary<string, string> _shippingMethods = new Dictionary<string, string>();
        /// <summary>
        /// Environment name used as a prefix for the URL key: an Environment value of "Prod" makes
        /// the constructor read "Prod.WebService.Url".
        /// </summary>
        private static string _environment;
        /// <summary>
        /// Base address of the service. TransmitXml appends the action name to it as plain text, so
        /// it must end so that base + "ShipConfirm" forms a valid endpoint.
        /// </summary>
        private static string _serviceUrl;
        /// <summary>
        /// Used twice: inside the AccessRequest XML body and as the Basic credential that
        /// TransmitXml attaches to each request.
        /// </summary>
        private static string _userId;
        private static string _password;
        /// <summary>
        /// Raised at the very start of every Ship call, even one that then fails validation. It is
        /// only used in debug log file names, so the XML and label files of one call share a
        /// number. Being static, it counts across all instances.
        /// </summary>
        private static int _shipCounter;

        public override string Name
        {
            get { return "UPS"; }
        }

        public override string Caption
        {
            get { return "UPS Shipping"; }
        }

        public override string ShipPrompt
        {
            get { return "Print United Parcel Service shipping labels?"; }
        }

        public override int MaxWeightResidential { get { return 150; } }
        public override int MaxWeightBusiness { get { return 150; } }

        /// <summary>
        /// Reads configuration into the static fields each time an instance is built, so the most
        /// recently constructed instance decides the values every instance uses. _environment has
        /// to be read first because the URL key is built from it.
        /// </summary>
        protected UPS()
        {
            _environment = GetConfigValue<string>("Environment");
            _serviceUrl = GetConfigValue<string>(_environment + ".WebService.Url");
            _userId = GetConfigValue<string>("Shipper.UserId");
            _password = GetConfigValue<string>("Shipper.Password");
        }
        
        /// <summary>
        /// Returns the Shipping Methods according to its configuration in the database.
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> GetShippingMethods()        
        {
            // Returns the shared cached dictionary itself rather than a copy, so a caller that
            // edits it changes what GetDefaultShipMethod sees.
            LoadShippingMethods();
            return _shippingMethods;
        }

        /// <summary>
        /// Returns the Default Ship Method
        /// </summary>
        /// <param name="shipMethodAttribute">Ship Method Attribute on customer level</param>
        /// <returns></returns>
        public override object GetDefaultShipMethod(string shipMethodAttribute)
        {
            string defaultShipMethod;

            // A key missing from the cache, including every key while the cache is still empty,
            // falls back to the "ShippingMethodDefault" setting. A null attribute makes
            // ContainsKey throw ArgumentNullException.
            if (_shippingMethods.ContainsKey(shipMethodAttribute))
                defaultShipMethod = _shippingMethods[shipMethodAttribute];
            else
                defaultShipMethod = GetConfigValue<string>("ShippingMethodDefault");

            return defaultShipMethod;
        }

        #region USPS
        private void LoadShippingMethods()
        {
            // Loads only while the cache is empty, so a configuration that yields an empty
            // dictionary is read again on every call.
            if (_shippingMethods.Count == 0)
            {
                _shippingMethods = GetConfigValue<Dictionary<string, string>>("ShippingMethod");
            }
        }

        public override ShippedShipmentInfo Ship(Shipment shipment)
        {
            // The counter is raised before the checks below, so a rejected call still uses up a
            // log number.
            _shipCounter++;
            if (shipment == null)
                throw new ShipException("shipment cannot be null");
            if (shipment.Packages.Length == 0)
                throw new ShipException("no packages specified");
            // Up to 200 packages are accepted; the count is checked before any request is built or
            // sent.
            if (shipment.Packages.Length > 200)
                throw new ShipException("too many packages specified");

            var shippedShipmentInfo = new ShippedShipmentInfo();
            // Only WebException is caught below; ShipException and every other exception thrown
            // inside this block reach the caller unchanged.
            try
            {
                // prepare the ship request
                var shipmentConfirmRequest = new ShipmentConfirmRequest.ShipmentConfirmRequest();
                shipmentConfirmRequest.Request = new ShipmentConfirmRequest.Request();
                shipmentConfirmRequest.Request.TransactionReference = new ShipmentConfirmRequest.TransactionReference();
                shipmentConfirmRequest.Request.TransactionReference.CustomerContext = new ShipmentConfirmRequest.CustomerContext();
                // The confirm request carries this fixed context text, while the accept request
                // further down carries shipment.TransactionId instead.
                shipmentConfirmRequest.Request.TransactionReference.CustomerContext.Text = new string[] { "ShipConfirmUS" };
                shipmentConfirmRequest.Request.TransactionReference.XpciVersion = "1.0001";
                shipmentConfirmRequest.Request.RequestAction = "ShipConfirm";
                shipmentConfirmRequest.Request.RequestOption = new string[] { "nonvalidate" };
                shipmentConfirmRequest.LabelSpecification = new ShipmentConfirmRequest.LabelSpecification();
                shipmentConfirmRequest.LabelSpecification.LabelImageFormat = new ShipmentConfirmRequest.LabelImageFormat();
                // GIF is requested both as the image format and as the print method. RotateGIF
                // later decodes these bytes with Image.FromStream, so any other format chosen here
                // must still be readable by it.
                shipmentConfirmRequest.LabelSpecification.LabelImageFormat.Code = "GIF";
                shipmentConfirmRequest.LabelSpecification.HTTPUserAgent = "Mozilla/4.5";
                shipmentConfirmRequest.LabelSpecification.LabelPrintMethod = new ShipmentConfirmRequest.LabelPrintMethod();
                shipmentConfirmRequest.LabelSpecification.LabelPrintMethod.Code = "GIF";
                shipmentConfirmRequest.Shipment = new ShipmentConfirmRequest.ShipmentType();
                shipmentConfirmRequest.Shipment.Shipper = new ShipmentConfirmRequest.Shipper();

                // look for shipper number based on method, if not found get the default
                string shipperNumber = string.Empty;
                // The method-specific key is tried first; for a ShippingMethodDesc of "Ground" it
                // reads "Ground.Shipper.ShipperNumber". A null or empty result falls back to
                // "Shipper.ShipperNumber". Cost center, packaging type, weight unit and
                // endorsement are looked up the same way.
                shipperNumber = GetConfigValue<string>(shipment.Order.ShippingMethodDesc + ".Shipper.ShipperNumber");
                if (string.IsNullOrEmpty(shipperNumber))
                    shipperNumber = GetConfigValue<string>("Shipper.ShipperNumber");
                shipmentConfirmRequest.Shipment.Shipper.ShipperNumber = shipperNumber;

                // apply the cost center if found - #7068
                string costCenter = GetConfigValue<string>(shipment.Order.ShippingMethodDesc + ".Shipper.CostCenter");
                if (string.IsNullOrEmpty(costCenter))
                    costCenter = GetConfigValue<string>("Shipper.CostCenter");
                // CostCenter is set only when one of the two keys gives a value. Otherwise the
                // property stays null, and XmlSerializer leaves null elements out of the request.
                if (!string.IsNullOrEmpty(costCenter))
                    shipmentConfirmRequest.Shipment.CostCenter = costCenter;
                 
                shipmentConfirmRequest.Shipment.Shipper.Name = shipment.Shipper.Company;
                shipmentConfirmRequest.Shipment.Shipper.AttentionName = shipment.Shipper.Name;
                shipmentConfirmRequest.Shipment.Shipper.PhoneNumber = new ShipmentConfirmRequest.PhoneNumber();
                shipmentConfirmRequest.Shipment.Shipper.PhoneNumber.Text = new string[] { shipment.Shipper.Phone };
                shipmentConfirmRequest.Shipment.Shipper.EMailAddress = shipment.Shipper.Email;
                shipmentConfirmRequest.Shipment.Shipper.Address = new ShipmentConfirmRequest.Address();
                shipmentConfirmRequest.Shipment.Shipper.Address.AddressLine1 = shipment.Shipper.Address1;
                shipmentConfirmRequest.Shipment.Shipper.Address.AddressLine2 = shipment.Shipper.Address2;
                shipmentConfirmRequest.Shipment.Shipper.Address.City = shipment.Shipper.City;
                shipmentConfirmRequest.Shipment.Shipper.Address.StateProvinceCode = shipment.Shipper.State;
                shipmentConfirmRequest.Shipment.Shipper.Address.PostalCode = shipment.Shipper.ZipCode;
                // The shipper country is fixed to "US". Together with the ship-to country it
                // decides whether reference numbers go on the shipment (the international branch)
                // or on each package (the domestic branch).
                shipmentConfirmRequest.Shipment.Shipper.Address.CountryCode = "US";
                shipmentConfirmRequest.Shipment.ShipTo = new ShipmentConfirmRequest.ShipTo();
                shipmentConfirmRequest.Shipment.ShipTo.CompanyName = shipment.Recipient.Company;
                shipmentConfirmRequest.Shipment.ShipTo.AttentionName = shipment.Recipient.Name;
                shipmentConfirmRequest.Shipment.ShipTo.PhoneNumber = new ShipmentConfirmRequest.PhoneNumber();
                // Dashes are removed only from the recipient phone, so "555-123-4567" is sent as
                // "5551234567"; the shipper phone goes out exactly as stored.
                shipmentConfirmRequest.Shipment.ShipTo.PhoneNumber.Text = new string[] { (shipment.Recipient.Phone.Replace("-", "")) };
                shipmentConfirmRequest.Shipment.ShipTo.EMailAddress = shipment.Recipient.Email;
                shipmentConfirmRequest.Shipment.ShipTo.Address = new ShipmentConfirmRequest.Address();
                shipmentConfirmRequest.Shipment.ShipTo.Address.AddressLine1 = shipment.Recipient.Address1;
                shipmentConfirmRequest.Shipment.ShipTo.Address.AddressLine2 = shipment.Recipient.Address2;
                shipmentConfirmRequest.Shipment.ShipTo.Address.City = shipment.Recipient.City;
                shipmentConfirmRequest.Shipment.ShipTo.Address.StateProvinceCode = shipment.Recipient.State;
                shipmentConfirmRequest.Shipment.ShipTo.Address.PostalCode = shipment.Recipient.ZipCode;
                // Only the exact value "USA" is mapped to "US". Any other value, "US" included, is
                // passed through as given, and anything other than "US" sends the shipment down
                // the international branch below.
                if (shipment.Recipient.Country == "USA")
                    shipmentConfirmRequest.Shipment.ShipTo.Address.CountryCode = "US";
                else
                    shipmentConfirmRequest.Shipment.ShipTo.Address.CountryCode = shipment.Recipient.Country;

                // Truncate
                if (shipmentConfirmRequest.Shipment.ShipTo.CompanyName.Length > 35)
                    shipmentConfirmRequest.Shipment.ShipTo.CompanyName = shipmentConfirmRequest.Shipment.ShipTo.CompanyName.Substring(0, 35);
                // Company and attention names of the recipient are cut to their first 35
                // characters, so a 40-character name keeps 35. Shipper names are sent at full
                // length.
                if (shipmentConfirmRequest.Shipment.ShipTo.AttentionName.Length > 35)
                    shipmentConfirmRequest.Shipment.ShipTo.AttentionName = shipmentConfirmRequest.Shipment.ShipTo.AttentionName.Substring(0, 35);

                // ShipFrom reuses the shipper's PhoneNumber and Address objects by reference, so
                // both serialize with the same content.
                shipmentConfirmRequest.Shipment.ShipFrom = new ShipmentConfirmRequest.ShipFrom();
                shipmentConfirmRequest.Shipment.ShipFrom.CompanyName = shipmentConfirmRequest.Shipment.Shipper.Name;
                shipmentConfirmRequest.Shipment.ShipFrom.AttentionName = shipmentConfirmRequest.Shipment.Shipper.AttentionName;
                shipmentConfirmRequest.Shipment.ShipFrom.PhoneNumber = shipmentConfirmRequest.Shipment.Shipper.PhoneNumber;
                shipmentConfirmRequest.Shipment.ShipFrom.Address = shipmentConfirmRequest.Shipment.Shipper.Address;

                shipmentConfirmRequest.Shipment.ShipFrom.EMailAddress = shipmentConfirmRequest.Shipment.Shipper.EMailAddress;

                // Payment is nested as PaymentInformation → Prepaid → BillShipper → shipper
                // number, which bills the shipment to the account number resolved above.
                ShipmentConfirmRequest.BillShipper billShipperType = new ShipmentConfirmRequest.BillShipper();
                ShipmentConfirmRequest.Prepaid prepaidType = new ShipmentConfirmRequest.Prepaid();
                shipmentConfirmRequest.Shipment.PaymentInformation = new ShipmentConfirmRequest.PaymentInformation();
                billShipperType.Item = shipmentConfirmRequest.Shipment.Shipper.ShipperNumber;
                prepaidType.Item = billShipperType;
                shipmentConfirmRequest.Shipment.PaymentInformation.Item = prepaidType;
                shipmentConfirmRequest.Shipment.Service = new ShipmentConfirmRequest.CodeType();
                // The order's ShippingMethod is sent unchanged as the service code. A code
                // starting with "M" selects the Mail Innovations handling here, in the package
                // weight, in the reference numbers and in how results are read.
                shipmentConfirmRequest.Shipment.Service.Code = shipment.Order.ShippingMethod;
                shipmentConfirmRequest.Shipment.Description = shipment.Order.InvoiceNumber;
                // A delivery date after today is rejected; today or an earlier date passes. The
                // scheduled date sent is always today, formatted as eight digits: year, month,
                // day.
                if (shipment.Order.DeliveryDate.HasValue && shipment.Order.DeliveryDate.Value.Date > DateTime.Today)
                    throw new ShipException("Future shipments are not supported");
                shipmentConfirmRequest.Shipment.ScheduledDeliveryDate = DateTime.Today.ToString("yyyyMMdd");

                //USPS
                if (shipmentConfirmRequest.Shipment.Service.Code.StartsWith("M")) //USPS Mail Innovations
                {
                    string endorsement = string.Empty;
                    // The configured endorsement is read only for US destinations. For other
                    // countries, or when the setting is empty, "5" is sent.
                    if (shipmentConfirmRequest.Shipment.ShipTo.Address.CountryCode.Equals("US"))
                    {
                        endorsement = GetConfigValue<string>(shipment.Order.ShippingMethodDesc + ".Shipper.USPSEndorsement");
                    }

                    shipmentConfirmRequest.Shipment.USPSEndorsement = String.IsNullOrEmpty(endorsement) ? "5" : endorsement;
                    // The package ID is the invoice number with its underscores removed, so
                    // "INV_001" becomes "INV001".
                    shipmentConfirmRequest.Shipment.PackageID = shipment.Order.InvoiceNumber.Replace("_", string.Empty);
                }
                else
                {
                    // UPS - ignore notification for USPS
                    List<ShipmentConfirmRequest.NotificationType> notifications = new List<ShipmentConfirmRequest.NotificationType>();
                    // A notification is added whenever the shipper email is not the empty string.
                    // The shipper's notification also carries a FromName, and the recipient's
                    // below does not.
                    if (shipment.Shipper.Email != string.Empty)
                    {
                        ShipmentConfirmRequest.NotificationType notification = new ShipmentConfirmRequest.NotificationType();
                        notification.NotificationCode = "7";
                        notification.EMailMessage = new ShipmentConfirmRequest.EMailMessage();
                        notification.EMailMessage.EMailAddress = new string[] { shipment.Shipper.Email };
                        notification.EMailMessage.FromName = "UPS Online Tools";
                        notifications.Add(notification);
                    }

                    if (shipment.Recipient.Email != string.Empty)
                    {
                        ShipmentConfirmRequest.NotificationType notification = new ShipmentConfirmRequest.NotificationType();
                        notification.NotificationCode = "6";
                        notification.EMailMessage = new ShipmentConfirmRequest.EMailMessage();
                        notification.EMailMessage.EMailAddress = new string[] { shipment.Recipient.Email };
                        notifications.Add(notification);
                    }

                    // Service options are created only when at least one notification exists, so
                    // no empty options element is sent.
                    if (notifications.Count > 0)
                    {
                        shipmentConfirmRequest.Shipment.ShipmentServiceOptions = new ShipmentConfirmRequest.ShipmentServiceOptions();
                        shipmentConfirmRequest.Shipment.ShipmentServiceOptions.Notification = notifications.ToArray();
                    }

                    // Reached only for non-"M" codes. When the two countries differ, reference
                    // numbers and an invoice total are set on the shipment; when they match, the
                    // package loop sets references on each package instead. "M" shipments get
                    // neither.
                    if (shipmentConfirmRequest.Shipment.Shipper.Address.CountryCode != shipmentConfirmRequest.Shipment.ShipTo.Address.CountryCode)
                    {
                        shipmentConfirmRequest.Shipment.ReferenceNumber = new ShipmentConfirmRequest.ReferenceNumberType[2];
                        shipmentConfirmRequest.Shipment.ReferenceNumber[0] = new ShipmentConfirmRequest.ReferenceNumberType();
                        shipmentConfirmRequest.Shipment.ReferenceNumber[1] = new ShipmentConfirmRequest.ReferenceNumberType();

                        // Case 017071 - Do not break down by package or break down by item if co config works
                        if (AutoLPBreakdownByItem || LpBreakdown)
                        {
                            // Default first reference: the invoice number plus the first package's
                            // item text, capped at 35 characters. "INV1 Item: Widget" (17
                            // characters) is kept whole; a longer string loses its end. Taking the
                            // smaller of the length and 35 keeps Substring in range.
                            string autoLpItem = string.Format("{0} Item: {1}", shipment.Order.InvoiceNumber,
                                                              shipment.Packages[0].ItemText);
                            autoLpItem = autoLpItem.Substring(0, autoLpItem.Length > 35 ? 35 : autoLpItem.Length);
                            shipmentConfirmRequest.Shipment.ReferenceNumber[0].Value = autoLpItem;
                        }
                        else
                            shipmentConfirmRequest.Shipment.ReferenceNumber[0].Value = shipment.Order.InvoiceNumber;

                        // The default second reference is the LP number of the first package only,
                        // even when there are several packages.
                        shipmentConfirmRequest.Shipment.ReferenceNumber[1].Value = shipment.Packages[0].LPNumber;

                        // ReferenceNumber1 and ReferenceNumber2 name which order field replaces
                        // each default slot. A name not listed in the switch below leaves that
                        // slot's default in place.
                        for (int i = 0; i < shipmentConfirmRequest.Shipment.ReferenceNumber.Length; i++)
                        {
                            string referenceNumber;
                            switch (i)
                            {
                                case 0:
                                    referenceNumber = ReferenceNumber1;
                                    break;
                                case 1:
                                    referenceNumber = ReferenceNumber2;
                                    break;
                                default:
                                    referenceNumber = string.Empty;
                                    break;
                            }

                            switch (referenceNumber)
                            {
                                case "InvoiceNumber":
                                    // At shipment level only AutoLPBreakdownByItem selects the
                                    // item form here; LpBreakdown on its own gives the plain
                                    // invoice number.
                                    if (AutoLPBreakdownByItem)
                                    {
                                        string autoLpItem = string.Format("{0} Item: {1}", shipment.Order.InvoiceNumber,
                                                                          shipment.Packages[0].ItemText);
                                        autoLpItem = autoLpItem.Substring(0, autoLpItem.Length > 35 ? 35 : autoLpItem.Length);
                                        shipmentConfirmRequest.Shipment.ReferenceNumber[i].Value = autoLpItem;
                                    }
                                    else
                                        shipmentConfirmRequest.Shipment.ReferenceNumber[i].Value = shipment.Order.InvoiceNumber;
                                    break;
                                case "PONumber":
                                    shipmentConfirmRequest.Shipment.ReferenceNumber[i].Value = shipment.Order.PurchaseOrderNumber;
                                    break;
                                case "CustomerReferenceNumber":
                                    shipmentConfirmRequest.Shipment.ReferenceNumber[i].Value = shipment.Order.CustomerReferenceNumber;
                                    break;
                                case "CustomerClass":
                                    shipmentConfirmRequest.Shipment.ReferenceNumber[i].Value = shipment.Order.CustomerClass;
                                    break;
                                case "LPNumber":
                                    shipmentConfirmRequest.Shipment.ReferenceNumber[i].Value = shipment.Packages[0].LPNumber;
                                    break;
                                case "BillingCode":
                                    shipmentConfirmRequest.Shipment.ReferenceNumber[i].Value = shipment.Order.BillingCode;
                                    break;
                                // Joins the two fields with " : "; a class of "A" and a PO of
                                // "123" give "A : 123".
                                case "CustomerClass : PONumber":
                                    shipmentConfirmRequest.Shipment.ReferenceNumber[i].Value = string.Format("{0} : {1}", shipment.Order.CustomerClass, shipment.Order.PurchaseOrderNumber);
                                    break;
                            }
                        }

                        shipmentConfirmRequest.Shipment.InvoiceLineTotal = new ShipmentConfirmRequest.MonetaryType();
                        shipmentConfirmRequest.Shipment.InvoiceLineTotal.CurrencyCode = "USD";
                        // The invoice total is the sum of the packages' insured values in USD,
                        // written with invariant culture so the decimal mark is a dot: 10.25 + 4.5
                        // gives "14.75".
                        double invoiceLineTotal = 0;
                        foreach (Package package in shipment.Packages)
                            invoiceLineTotal += Convert.ToDouble(package.InsuredValue);
                        shipmentConfirmRequest.Shipment.InvoiceLineTotal.MonetaryValue = invoiceLineTotal.ToString(CultureInfo.InvariantCulture);
                    }
                }
                // Indexes the request's package array. It advances only for packages actually
                // written, so the index stays in step with the filled slots.
                int packageNumber = 0;
                // The piece count and the array size both use the full Packages array length.
                shipmentConfirmRequest.Shipment.NumberOfPieces = shipment.Packages.Length.ToString();
                shipmentConfirmRequest.Shipment.Package = new ShipmentConfirmRequest.Package[shipment.Packages.Length];
                foreach (Package package in shipment.Packages)
                {
                    // A null entry is skipped without advancing packageNumber, so the packages
                    // after it fill the earlier slots.
                    if (package == null)
                        continue;
                    shipmentConfirmRequest.Shipment.Package[packageNumber] = new ShipmentConfirmRequest.Package();
                    shipmentConfirmRequest.Shipment.Package[packageNumber].PackagingType = new ShipmentConfirmRequest.CodeType();

                    // Packaging type: the method-specific key, then the global key, then "02". It
                    // is read inside the loop, but it resolves to the same value for every
                    // package.
                    string packagingType = GetConfigValue<string>(shipment.Order.ShippingMethodDesc + ".Shipper.PackagingType");
                    if (String.IsNullOrEmpty(packagingType))
                        packagingType = GetConfigValue<string>("Shipper.PackagingType");
                    shipmentConfirmRequest.Shipment.Package[packageNumber].PackagingType.Code = String.IsNullOrEmpty(packagingType) ? "02" : packagingType;

                    // Only add the Reference number if Origin and Destination Countries are same
                    if (shipmentConfirmRequest.Shipment.Shipper.Address.CountryCode == shipmentConfirmRequest.Shipment.ShipTo.Address.CountryCode && !shipmentConfirmRequest.Shipment.Service.Code.StartsWith("M"))
                    {
                        // Package-level references are written only for domestic, non-"M"
                        // shipments, which is exactly the case the shipment-level branch above
                        // skips.
                        shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber = new ShipmentConfirmRequest.ReferenceNumberType[2];
                        shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[0] = new ShipmentConfirmRequest.ReferenceNumberType();
                        shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[1] = new ShipmentConfirmRequest.ReferenceNumberType();
                        // Case 017071 - if package or item level LPN is on do not break down by item
                        if (AutoLPBreakdownByItem || LpBreakdown)
                        {
                            // Each package gets its own item text here, unlike the shipment-level
                            // form, which always uses the first package.
                            string autoLpItem = string.Format("{0} Item: {1}", shipment.Order.InvoiceNumber,
                                                              package.ItemText);
                            autoLpItem = autoLpItem.Substring(0, autoLpItem.Length > 35 ? 35 : autoLpItem.Length);
                            shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[0].Value = autoLpItem;
                        }
                        else
                            shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[0].Value = shipment.Order.InvoiceNumber;

                        shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[1].Value = package.LPNumber;

                        // The same override loop as at shipment level, except that LPNumber comes
                        // from this package and either flag selects the item form.
                        for (int i = 0; i < shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber.Length; i++)
                        {

                            string referenceNumber;
                            switch (i)
                            {
                                case 0:
                                    referenceNumber = ReferenceNumber1;
                                    break;
                                case 1:
                                    referenceNumber = ReferenceNumber2;
                                    break;
                                default:
                                    referenceNumber = string.Empty;
                                    break;
                            }

                            switch (referenceNumber)
                            {
                                case "InvoiceNumber":
                                    if (AutoLPBreakdownByItem || LpBreakdown)
                                    {
                                        string autoLpItem = string.Format("{0} Item: {1}", shipment.Order.InvoiceNumber,
                                                                          package.ItemText);
                                        autoLpItem = autoLpItem.Substring(0, autoLpItem.Length > 35 ? 35 : autoLpItem.Length);
                                        shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[i].Value = autoLpItem;
                                    }
                                    else
                                        shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[i].Value = shipment.Order.InvoiceNumber;
                                    break;
                                case "PONumber":
                                    shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[i].Value = shipment.Order.PurchaseOrderNumber;
                                    break;
                                case "CustomerReferenceNumber":
                                    shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[i].Value = shipment.Order.CustomerReferenceNumber;
                                    break;
                                case "CustomerClass":
                                    shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[i].Value = shipment.Order.CustomerClass;
                                    break;
                                case "LPNumber":
                                    shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[i].Value = package.LPNumber;
                                    break;
                                case "BillingCode":
                                    shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[i].Value = shipment.Order.BillingCode;
                                    break;
                                case "CustomerClass : PONumber":
                                    shipmentConfirmRequest.Shipment.Package[packageNumber].ReferenceNumber[i].Value = string.Format("{0} : {1}", shipment.Order.CustomerClass, shipment.Order.PurchaseOrderNumber);
                                    break;
                            }
                        }
                    }

                    shipmentConfirmRequest.Shipment.Package[packageNumber].PackageWeight = new ShipmentConfirmRequest.WeightType();
                    shipmentConfirmRequest.Shipment.Package[packageNumber].PackageWeight.UnitOfMeasurement = new ShipmentConfirmRequest.CodeType();

                    string packageWeight = GetConfigValue<string>(shipment.Order.ShippingMethodDesc + ".Shipper.PackageWeight.UOM");
                    if (String.IsNullOrEmpty(packageWeight))
                        packageWeight = GetConfigValue<string>("Shipper.PackageWeight.UOM");
                    // The weight unit code comes from configuration, and "LBS" is used when
                    // neither key is set.
                    shipmentConfirmRequest.Shipment.Package[packageNumber].PackageWeight.UnitOfMeasurement.Code = String.IsNullOrEmpty(packageWeight) ? "LBS" : packageWeight;

                    if (shipmentConfirmRequest.Shipment.Service.Code.StartsWith("M"))
                    {
                        // For "M" codes the weight is converted to whole ounces: 1.3 × 16 = 20.8,
                        // which rounds to 21. Anything that rounds below 1 is sent as "1"; for
                        // example, 0.02 lb is 0.32 oz, which rounds to 0 and becomes "1".
                        var ozweight = (int)Math.Round(package.Weight * 16);

                        shipmentConfirmRequest.Shipment.Package[packageNumber].PackageWeight.Weight = ozweight < 1 ? "1" : ozweight.ToString();
                    }
                    else
                    {
                        // For other services the weight keeps its decimals, with a floor of 0.1:
                        // 0.05 is sent as "0.1". Invariant culture keeps the decimal mark a dot.
                        shipmentConfirmRequest.Shipment.Package[packageNumber].PackageWeight.Weight = package.Weight < .1 ? "0.1" : package.Weight.ToString(CultureInfo.InvariantCulture);
                        // Dimensions, with the package's own unit code, are sent only when
                        // RequireBoxSize is on.
                        if (RequireBoxSize)
                        {
                            shipmentConfirmRequest.Shipment.Package[packageNumber].Dimensions = new ShipmentConfirmRequest.Dimensions();
                            shipmentConfirmRequest.Shipment.Package[packageNumber].Dimensions.Height = package.Height;
                            shipmentConfirmRequest.Shipment.Package[packageNumber].Dimensions.Width = package.Width;
                            shipmentConfirmRequest.Shipment.Package[packageNumber].Dimensions.Length = package.Length;
                            shipmentConfirmRequest.Shipment.Package[packageNumber].Dimensions.UnitOfMeasurement = new ShipmentConfirmRequest.CodeType();
                            shipmentConfirmRequest.Shipment.Package[packageNumber].Dimensions.UnitOfMeasurement.Code = package.Unit;
                        }

                        // Every non-"M" package gets an insured value in USD, sent even when it is
                        // zero.
                        shipmentConfirmRequest.Shipment.Package[packageNumber].PackageServiceOptions = new ShipmentConfirmRequest.PackageServiceOptions();
                        shipmentConfirmRequest.Shipment.Package[packageNumber].PackageServiceOptions.InsuredValue = new ShipmentConfirmRequest.InsuredValueType();
                        shipmentConfirmRequest.Shipment.Package[packageNumber].PackageServiceOptions.InsuredValue.Type = new ShipmentConfirmRequest.CodeType();
                        shipmentConfirmRequest.Shipment.Package[packageNumber].PackageServiceOptions.InsuredValue.Type.Code = "01";
                        shipmentConfirmRequest.Shipment.Package[packageNumber].PackageServiceOptions.InsuredValue.CurrencyCode = "USD";
                        shipmentConfirmRequest.Shipment.Package[packageNumber].PackageServiceOptions.InsuredValue.MonetaryValue = package.InsuredValue.ToString(CultureInfo.InvariantCulture);
                    }
                    packageNumber++;
                }

                //Send ConfirmShipment request
                var shipmentConfirmResponse = InvokeUPSService<ShipmentConfirmResponse.ShipmentConfirmResponse>(shipmentConfirmRequest, "ShipConfirm");
                // Any status other than "1" counts as failure. The message is the first error's
                // description, plus its first location element name when present. The nested try
                // blocks let missing parts fall back: with no Error the generic text remains, and
                // with no location only the description is kept.
                if (shipmentConfirmResponse.Response.ResponseStatusCode != "1")
                {
                    var errorString = new StringBuilder("UPS Error - no detail available");
                    try
                    {
                        errorString = new StringBuilder(shipmentConfirmResponse.Response.Error[0].ErrorDescription);
                        try
                        {
                            errorString.Append(": " + shipmentConfirmResponse.Response.Error[0].ErrorLocation[0].ErrorLocationElementName);
                        }
                        catch { }
                    }
                    catch { }
                    throw new ShipException(errorString.ToString());
                }
                //Send ShipAccept Request
                var shipmentAcceptRequest = new ShipmentAcceptRequest.ShipmentAcceptRequest();
                shipmentAcceptRequest.Request = new ShipmentAcceptRequest.Request();
                shipmentAcceptRequest.Request.TransactionReference = new ShipmentAcceptRequest.TransactionReference();
                shipmentAcceptRequest.Request.TransactionReference.CustomerContext = new ShipmentAcceptRequest.CustomerContext();
                // The accept request is linked to the confirmed shipment only through the
                // ShipmentDigest copied below; its context text is the caller's TransactionId.
                shipmentAcceptRequest.Request.TransactionReference.CustomerContext.Text = new String[] { shipment.TransactionId };
                shipmentAcceptRequest.Request.TransactionReference.XpciVersion = "1.0001";
                shipmentAcceptRequest.Request.RequestAction = "ShipAccept";
                shipmentAcceptRequest.ShipmentDigest = shipmentConfirmResponse.ShipmentDigest;

                var shipmentAcceptResponse = InvokeUPSService<ShipmentAcceptResponse.ShipmentAcceptResponse>(shipmentAcceptRequest, "ShipAccept");
                // The same status check and error-message fallback as for the confirm reply.
                if (shipmentAcceptResponse.Response.ResponseStatusCode != "1")
                {
                    var errorString = new StringBuilder("UPS Error - no detail available");
                    try
                    {
                        errorString = new StringBuilder(shipmentAcceptResponse.Response.Error[0].ErrorDescription);
                        try
                        {
                            errorString.Append(": " + shipmentAcceptResponse.Response.Error[0].ErrorLocation[0].ErrorLocationElementName);
                        }
                        catch { }
                    }
                    catch { }
                    throw new ShipException(errorString.ToString());
                }

                // retrieve the estimated delivery date
                var trackReq = new TrackRequest.TrackRequest();
                // The Track call is optional. Any failure is swallowed and leaves trackResp null,
                // and the delivery-date block further down absorbs that by catching its own
                // exceptions.
                trackReq.Request = new TrackRequest.Request();
                trackReq.Request.RequestAction = "Track";
                trackReq.Request.RequestOption = new string[] { "0" };
                trackReq.IncludeFreight = "01";
                trackReq.Items = new string[] { shipmentAcceptResponse.ShipmentResults.ShipmentIdentificationNumber };
                trackReq.ItemsElementName = new[] { TrackRequest.ItemsChoiceType2.ShipmentIdentificationNumber };
                TrackResponse.TrackResponse trackResp = null;
                try
                {
                    trackResp = InvokeUPSService<TrackResponse.TrackResponse>(trackReq, "Track");
                }
                catch { }

                //save tracking number
                if (shipmentConfirmRequest.Shipment.Service.Code.StartsWith("M"))
                {
                    // For "M" codes the weight comes from the first package, the tracking number
                    // from the first result's USPSPICNumber, and the delivery date is today. No
                    // cost is set.
                    shippedShipmentInfo.Shipment.Weight = shipment.Packages[0].Weight;
                    shippedShipmentInfo.Shipment.TrackingNumber = shipmentAcceptResponse.ShipmentResults.PackageResults[0].USPSPICNumber;
                    shippedShipmentInfo.Shipment.DeliveryDate = DateTime.Today;
                }
                else
                {
                    // For other services the weight is the billing weight from the reply, and the
                    // tracking number is the shipment identification number.
                    shippedShipmentInfo.Shipment.Weight = shipmentAcceptResponse.ShipmentResults.BillingWeight.Weight;
                    // The total charge is parsed as the service writes it, with a dot for decimals.
                    shippedShipmentInfo.Shipment.Cost = float.Parse(shipmentAcceptResponse.ShipmentResults.ShipmentCharges.TotalCharges.MonetaryValue, CultureInfo.InvariantCulture);
                    shippedShipmentInfo.Shipment.TrackingNumber = shipmentAcceptResponse.ShipmentResults.ShipmentIdentificationNumber;
                }

                //save shipping labels
                shippedShipmentInfo.Packages = new ShippedPackageInfo[shipmentAcceptResponse.ShipmentResults.PackageResults.Length];
                packageNumber = 0;
                foreach (var package in shipmentAcceptResponse.ShipmentResults.PackageResults)
                {
                    // The label is decoded from base64 once. The rotated copy is stored, and the
                    // raw unrotated bytes are what gets logged.
                    var label = Convert.FromBase64String(package.LabelImage.GraphicImage);

                    shippedShipmentInfo.Packages[packageNumber] = new ShippedPackageInfo();
                    // A result that has a USPSPICNumber uses it as the tracking number, with the
                    // first package's weight and today's date. Otherwise the UPS tracking number
                    // is used.
                    if (!String.IsNullOrEmpty(package.USPSPICNumber))
                    {
                        shippedShipmentInfo.Packages[packageNumber].TrackingNumber = package.USPSPICNumber;
                        shippedShipmentInfo.Packages[packageNumber].Weight = shipment.Packages[0].Weight; //hack to fix mail innovations weight.
                        shippedShipmentInfo.Packages[packageNumber].DeliveryDate = DateTime.Today; //hack to fix delivery date from UPS //case 172069
                    }
                    else
                        shippedShipmentInfo.Packages[packageNumber].TrackingNumber = package.TrackingNumber;
                    shippedShipmentInfo.Packages[packageNumber].Label = RotateGIF(label);
                    packageNumber++;
                    // packageNumber has already been raised, so the file name counts from 1, for
                    // example "Shipping Label #3 (1 of 2).gif".
                    Log(string.Format("Shipping Label #{0} ({1} of {2}).gif", _shipCounter, packageNumber, shipmentAcceptResponse.ShipmentResults.PackageResults.Length), label);
                    if(IsDebug && package.LabelImage.HTMLImage != null)
                        Log(string.Format("Scaling Info {0}.html", _shipCounter), Convert.FromBase64String(package.LabelImage.HTMLImage));
                }
                
                // For non-"M" codes the order's delivery date is copied first and then replaced by
                // the tracked scheduled date. If the tracking reply is null, has no items or
                // cannot be parsed, the exception is swallowed and the earlier value stays.
                try
                {
                    if (shipment.Order.DeliveryDate.HasValue && !shipmentConfirmRequest.Shipment.Service.Code.StartsWith("M"))
                    {
                        shippedShipmentInfo.Shipment.DeliveryDate = shipment.Order.DeliveryDate.Value;
                    }
                    TrackResponse.ShipmentType trackedShipment = trackResp.Items[0] as TrackResponse.ShipmentType;
                    shippedShipmentInfo.Shipment.DeliveryDate = DateTime.ParseExact(trackedShipment.ScheduledDeliveryDate,
                                                                                    "yyyyMMdd", null);
                }
                catch{}

                // log high value report
                if (IsDebug && shipmentAcceptResponse.ShipmentResults.ControlLogReceipt != null && shipmentAcceptResponse.ShipmentResults.ControlLogReceipt.GraphicImage != null)
                    Log(string.Format("High Value Report {0}.html", _shipCounter), Convert.FromBase64String(shipmentAcceptResponse.ShipmentResults.ControlLogReceipt.GraphicImage));
            }
            catch (WebException e)
            {
                // Builds the message for the replacement WebException. The transport-read message
                // is kept as is. For a protocol error, the HTTP status description replaces the
                // message when it is not empty, so a server error might surface as "Internal
                // Server Error".
                var message = e.Message;
                if (message != "Unable to read data from the transport connection.")
                {
                    if (e.Status == WebExceptionStatus.ProtocolError)
                    {
                        var responseString = ((HttpWebResponse)e.Response).StatusDescription.ToString();
                        if (responseString != string.Empty)
                            message = responseString;
                    }
                }
                // Only the message carries over; the new exception has no status, no response and
                // no inner exception.
                throw new WebException(message);
            }
                        
            return shippedShipmentInfo;
        }

        /// <summary>
        /// The reference goes into CustomerContext and the tracking number into
        /// ShipmentIdentificationNumber. The request and the response are logged under the
        /// reference. The raw response XML is returned without checking any status in it.
        /// </summary>
        public override string Void(string reference, string trackingNumber)
        {
            string xml = string.Format("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "\t<VoidShipmentRequest>" +
                "\t\t<Request>" +
                "\t\t\t<TransactionReference>" +
                "\t\t\t\t<CustomerContext>{0}</CustomerContext>" +
                "\t\t\t\t<XpciVersion>1.0</XpciVersion>" +
                "\t\t\t</TransactionReference>       <RequestAction>1</RequestAction>" +
                "\t\t<RequestOption>1</RequestOption>" +
                "\t</Request>" +
                "\t<ShipmentIdentificationNumber>{1}</ShipmentIdentificationNumber></VoidShipmentRequest>",
                reference, trackingNumber);
            Log(string.Format("{0} Request.xml", reference), xml);
            // As with the other calls, the AccessRequest document is sent in front of the request
            // in one body, under the "Void" action.
            XmlReader xmlReader = TransmitXml(GetUserAccessXml() + xml, "Void");            
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                // The finally block closes the reader, and with it the response stream, even when
                // loading fails.
                xmlDocument.Load(xmlReader);
            }
            finally
            {
                xmlReader.Close();
            }
            Log(string.Format("{0} Response.xml", reference), xmlDocument.OuterXml);
            
            return xmlDocument.OuterXml;
        }
        
        #endregion

        #region UPS Utility methods using deserialization

        /// <summary>
        /// Issues the request to UPS Web service and retrieves the 
        /// response. 
        /// </summary>
        /// <typeparam name="T">The type to convert the xml response into.</typeparam>
        /// <param name="request">The request to send to the UPS Web 
        /// service.</param>
        /// <returns></returns>
        private T InvokeUPSService<T>(object request, string action) 
        {
            // The request is serialized and sent before the request log is written, so a failure
            // while sending leaves no request file.
            StringBuilder xml = SerializeUpsRequest(request);
            XmlTextReader xmlTextReader = TransmitXml(GetUserAccessXml() + xml.ToString(), action);
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

            Log(string.Format("{0} {1} Request.xml", action, _shipCounter), xml.ToString());
            T response;
            try
            {
                // In debug mode this overload reads the whole reply and swaps in a new reader over
                // the same text, which Deserialize then reads. The finally block closes whichever
                // reader the variable holds by then.
                Log(string.Format("{0} {1} Response.xml", action, _shipCounter), ref xmlTextReader);

                response = (T)xmlSerializer.Deserialize(xmlTextReader);
            }
            finally
            {
                xmlTextReader.Close();
            }

            return response;
        }


        /// <summary>
        /// Gets the UPS user access XML.
        /// </summary>        
        /// <returns>A string representing a UPS user access XML request.</returns>
        private string GetUserAccessXml()
        {
            // Built fresh for each call. The license number is read from configuration every time,
            // while the user id and password come from the static fields.
            return string.Format(@"<?xml version=""1.0""?>" +
                    @"<AccessRequest xml:lang=""en-US"">" +
                    @"<AccessLicenseNumber>{0}</AccessLicenseNumber>" +
                    @"<UserId>{1}</UserId>" +
                    @"<Password>{2}</Password>" +
                    @"</AccessRequest>",
            GetConfigValue<string>("Shipper.AccessLicenseNumber"), _userId, _password);
        }

        /// <summary>
        /// Serializes the UPS request.
        /// </summary>
        /// <param name="obj">The object to serialize to a string.</param>
        /// <returns></returns>
        private static StringBuilder SerializeUpsRequest(object obj)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
            StringBuilder xml = new StringBuilder();
            // XmlWriter.Create over a StringBuilder writes into that builder, which is returned as
            // the request text.
            XmlWriter writer = XmlWriter.Create(xml);
            xmlSerializer.Serialize(writer, obj);

            return xml;
        }
       
        /// <summary>
        /// Transmits the XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="action">The action to pass to the UPS back end Service</param>
        /// <returns></returns>
        private static XmlTextReader TransmitXml(string xml, string action)
        {
            // ASCIIEncoding turns any non-ASCII character, such as an accented letter in an
            // address, into '?'. ContentLength is set from the encoded byte count.
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] xmlBytes = encoding.GetBytes(xml);
            // The endpoint is the base URL with the action name appended, for example base +
            // "ShipConfirm".
            Uri uri = new Uri(_serviceUrl + action);
            
            WebRequest webRequest = WebRequest.Create(uri);
            webRequest.ContentType = "text/html";
            webRequest.ContentLength = xmlBytes.Length;
            webRequest.Method = "POST";
            // Timeout is 30000 ms, that is 30 seconds, for getting the request stream and the
            // response.
            webRequest.Timeout = 30000;
            string externalProxyUri = ConfigurationManager.AppSettings.Get("ExternalProxyUri");
            // A proxy is used only when "ExternalProxyUri" is set. Its credential user is
            // formatted as "domain/user" from the app settings.
            if(!string.IsNullOrEmpty(externalProxyUri))
            {
                var proxy = new WebProxy();
                var proxyUri = new Uri(externalProxyUri);
                var username = ConfigurationManager.AppSettings.Get("DomainUser");
                var domain = ConfigurationManager.AppSettings.Get("DomainName");
                var user = string.Format("{0}/{1}", domain, username);
                var password = ConfigurationManager.AppSettings.Get("Pwd");
                var proxyCredentials = new NetworkCredential(user, password);
                proxy.Address = proxyUri;
                proxy.Credentials = proxyCredentials;
                webRequest.Proxy = proxy;
            }

            // Basic credentials are registered for this exact URI. PreAuthenticate lets them go
            // out with the request rather than waiting for a challenge.
            var nc = new NetworkCredential(_userId, _password);
            var cc = new CredentialCache();
            cc.Add(uri, "Basic", nc);
            webRequest.Credentials = cc;
            webRequest.PreAuthenticate = true;

            // The body is written and its stream closed before GetResponse. The response stream
            // then belongs to the returned reader, and the caller must close it.
            Stream stream = webRequest.GetRequestStream();
            stream.Write(xmlBytes, 0, xmlBytes.Length);
            stream.Close();
            WebResponse response = webRequest.GetResponse();
            HttpWebResponse httpWebResponse = (HttpWebResponse)response;
            Stream responseStream = httpWebResponse.GetResponseStream();
            XmlTextReader xmlTextReader = new XmlTextReader(responseStream);
            // With no resolver, the reader does not fetch external resources referenced by the
            // reply.
            xmlTextReader.XmlResolver = null;
            return xmlTextReader;  
        }

        /// <summary>
        /// Does nothing unless IsDebug is on. The path is LogDirectory + filename joined as plain
        /// text, and any write failure is ignored.
        /// </summary>
        private void Log(string filename, string data)
        {
            if (!IsDebug) return;
            try
            {
                using (StreamWriter sw = File.CreateText(LogDirectory + filename))
                {
                    sw.Write(data);
                    sw.Close();
                }
            }
            catch { }
        }
        /// <summary>
        /// When not in debug mode the reader is left untouched. Otherwise the reply is read fully,
        /// logged, and the original reader is closed and replaced through the ref parameter by one
        /// over the same text. An XML load failure here is not caught.
        /// </summary>
        private void Log(string filename, ref XmlTextReader xmlReader)
        {
            if (!IsDebug) return;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(xmlReader);
            Log(filename, xmlDocument.OuterXml);
            xmlReader.Close();
            xmlReader = new XmlTextReader(new StringReader(xmlDocument.OuterXml));
            xmlReader.XmlResolver = null;
        }
        /// <summary>
        /// Does nothing unless IsDebug is on; writes the bytes under LogDirectory + filename and
        /// ignores any failure.
        /// </summary>
        private void Log(string filename, byte[] data)
        {
            if (!IsDebug) return;
            try
            {
                using (FileStream fs = File.Create(LogDirectory + filename))
                {
                    fs.Write(data, 0, data.Length);
                    fs.Close();
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Decodes the label, turns it 90 degrees clockwise and re-encodes it as GIF. The input
        /// stream stays open inside the using blocks for as long as the Image built on it is in
        /// use.
        /// </summary>
        byte[] RotateGIF(byte[] source)
        {
            using (MemoryStream outputStream = new MemoryStream())
            using (MemoryStream inputStream = new MemoryStream(source))
            using (Image pic = Image.FromStream(inputStream))
            {
                pic.RotateFlip(RotateFlipType.Rotate90FlipNone);
                pic.Save(outputStream, ImageFormat.Gif);
                return outputStream.ToArray();
            }
        }
        #endregion
    }
}
