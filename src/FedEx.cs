/*
 * Books a multi-package shipment with the carrier's SOAP ship service and gathers each package's
 * tracking number, billed weight, cost, delivery date and label image. The constructor reads an
 * environment name from configuration and points the service client at that environment's URL.
 * Ship checks the input, sends a master request for the first package, then one child request per
 * further package that quotes the master tracking number. PopulateShipmentRequest,
 * PopulatePackageDetail and PopulateInternational fill each request, with credentials read under
 * the environment prefix. ProcessReplyData copies each reply into the matching result slot, and
 * transport or SOAP failures come back as a WebException with a readable message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Zenrovik.BusinessObjects;
using Zenrovik.WithoutWire.Common.Shippers.FedExWebService;

namespace Zenrovik.WithoutWire.Common.Shippers
{
    /// <summary>
    /// Class that allow shipping by FedEx third-party service
    /// </summary>
    public class FedEx : Shipper
    {
        /// <summary>
        /// Single SOAP client shared by every request this instance sends; its Url is set once in
        /// the constructor and not changed afterwards.
        /// </summary>
        private ShipService shipService;
        /// <summary>
        /// Configuration key prefix: every URL and credential lookup is built as this value plus a
        /// dot plus a suffix, so a value of "Prod" makes the key lookup read "Prod.Shipper.Key".
        /// </summary>
        private string environment;

        /// <summary>
        /// Gets the shipper name
        /// </summary>
        public override string Name
        {
            get { return "FedEx"; }
        }

        /// <summary>
        /// Get the shipper service caption.
        /// </summary>
        public override string Caption
        {
            get { return "FedEx Shipping"; }
        }

        /// <summary>
        /// Gets the prompt asking to print the label.
        /// </summary>
        public override string ShipPrompt
        {
            get { return "Print Federal Express shipping labels?"; }
        }

        /// <summary>
        /// Gets the maximum weight for a package to be allowed to be delivered at a residential address
        /// </summary>
        public override int MaxWeightResidential
        {
            get { return 70; }
        }

        /// <summary>
        /// Gets the maximum weight for a package to be allowed to be delivered at a business address
        /// </summary>
        public override int MaxWeightBusiness
        {
            get { return 150; }
        }

        /// <summary>
        /// Initializes the instance
        /// </summary>
        protected FedEx()
        {
            // Being protected, this constructor can only run from this class or a derived one.
            shipService = new ShipService();
            // The environment has to be read before the next line, because the URL key is built
            // from it.
            environment = GetConfigValue<string>("Environment");
            shipService.Url = GetConfigValue<string>(environment + ".WebService.Url");
        }

        /// <summary>
        /// Gets the list of shipping methods supported
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> GetShippingMethods()
        {
            // The configured map is read again on every call; GetDefaultShipMethod looks keys up
            // in it.
            return GetConfigValue<Dictionary<string, string>>("ShippingMethod");
        }

        /// <summary>
        /// Gets the default shipping method
        /// </summary>
        /// <returns></returns>
        public override object GetDefaultShipMethod(string shipMethodAttribute)
        {
            object shipMethodDef;

            // The attribute is used as a key and the mapped value is returned, not the key itself.
            Dictionary<string, string> shippingMethods = GetShippingMethods();
            if (shippingMethods.ContainsKey(shipMethodAttribute))
            {
                shipMethodDef = shippingMethods[shipMethodAttribute];
            }
            else
            {
                // With no matching key, the single configured default method is returned instead.
                shipMethodDef = GetConfigValue<string>("ShippingMethodDefault");
            }

            return shipMethodDef;
        }
        /// <summary>
        /// Ships a shipment.
        /// </summary>
        /// <param name="shipment">A <see cref="Shipment"/> object that contains all the shipping information.</param>
        /// <returns>
        /// The shipped shipment information.
        /// </returns>
        public override ShippedShipmentInfo Ship(Shipment shipment)
        {
            // The null check comes first so the package count checks below can read
            // shipment.Packages.
            if (shipment == null)
                throw new ShipException("shipment cannot be null");

            // A shipment must hold between 1 and 100 package entries; 0 or 101 is rejected before
            // any request is sent.
            if (shipment.Packages.Length == 0)
                throw new ShipException("no packages specified");

            if (shipment.Packages.Length > 100)
                throw new ShipException("too many packages specified");

            ShippedShipmentInfo shipmentInfo = new ShippedShipmentInfo();

            try
            {
                // The result array has one slot per input package, so result index i always
                // belongs to input package i; a null input package is skipped later and leaves its
                // slot null.
                shipmentInfo.Packages = new ShippedPackageInfo[shipment.Packages.Length];

                // The first package in the master shipment is special, later packages are childs of the first.
                ProcessShipmentRequest shippingRequest = new ProcessShipmentRequest();
                // The shared shipment part is built first; its total weight and PackageCount cover
                // every package, not just this one.
                PopulateShipmentRequest(ref shippingRequest, shipment);
                shippingRequest.RequestedShipment.RequestedPackageLineItems =
                    new RequestedPackageLineItem[1] {new RequestedPackageLineItem()};
                // The master line item gets sequence number 1.
                PopulatePackageDetail(ref shippingRequest.RequestedShipment.RequestedPackageLineItems[0], 1,
                    shipment.Packages[0], shipment.Order);

                // The master must be sent and succeed before any child, because each child request
                // quotes the tracking number from this reply.
                ProcessShipmentReply masterReply = shipService.processShipment(shippingRequest);
                // Only ERROR and FAILURE abort; a reply whose highest severity is WARNING or NOTE
                // counts as success. The first notification's text becomes the exception message.
                if (masterReply.HighestSeverity == NotificationSeverityType.ERROR ||
                    masterReply.HighestSeverity == NotificationSeverityType.FAILURE)
                    throw new ShipException(masterReply.Notifications[0].Message);

                // The request's ship timestamp is passed so ProcessReplyData can estimate a
                // delivery date when the reply carries none.
                ProcessReplyData(masterReply.CompletedShipmentDetail,
                    masterReply.CompletedShipmentDetail.CompletedPackageDetails[0],
                    ref shipmentInfo.Packages[0], shippingRequest.RequestedShipment.ShipTimestamp);
                // Called once for each package that ships, in package order.
                shipmentInfo.UpdateShipmentInfo(shipmentInfo.Packages[0]);

                // Child packages start at index 1 and get sequence number i + 1, so the package at
                // index 2 is sent as sequence 3.
                for (int i = 1; i < shipment.Packages.Length; i++)
                {
                    // A null entry sends no request and leaves its result slot null.
                    if (shipment.Packages[i] == null)
                        continue;

                    ProcessShipmentRequest childRequest = new ProcessShipmentRequest();
                    // Each child gets a freshly built shipment part, so credentials, addresses and
                    // total weight are repeated in every child request.
                    PopulateShipmentRequest(ref childRequest, shipment);
                    childRequest.RequestedShipment.RequestedPackageLineItems =
                        new RequestedPackageLineItem[1] {new RequestedPackageLineItem()};
                    // Linking the child to the master's first tracking number is what groups the
                    // packages into one shipment.
                    childRequest.RequestedShipment.MasterTrackingId = new TrackingId();
                    childRequest.RequestedShipment.MasterTrackingId.TrackingNumber =
                        masterReply.CompletedShipmentDetail.CompletedPackageDetails[0].TrackingIds[0].TrackingNumber;
                    PopulatePackageDetail(ref childRequest.RequestedShipment.RequestedPackageLineItems[0], i + 1,
                        shipment.Packages[i], shipment.Order);

                    ProcessShipmentReply childReply = shipService.processShipment(childRequest);
                    // When a child fails, the method throws; requests already sent for earlier
                    // packages are not undone here.
                    if (childReply.HighestSeverity == NotificationSeverityType.ERROR ||
                        childReply.HighestSeverity == NotificationSeverityType.FAILURE)
                        throw new ShipException(childReply.Notifications[0].Message);

                    // The reply fills the result slot with the same index as the input package.
                    ProcessReplyData(childReply.CompletedShipmentDetail,
                        childReply.CompletedShipmentDetail.CompletedPackageDetails[0], ref shipmentInfo.Packages[i],
                        childRequest.RequestedShipment.ShipTimestamp);
                    shipmentInfo.UpdateShipmentInfo(shipmentInfo.Packages[i]);
                }
            }
            catch (System.Web.Services.Protocols.SoapException se)
            {
                // The SOAP fault detail's inner text becomes the message. The new WebException
                // leaves the method, since a sibling catch clause does not catch an exception
                // thrown from another.
                string message = se.Detail.InnerText;
                throw new WebException(message);
            }
            catch (WebException we)
            {
                // The exception's own message is the fallback text.
                string message = we.Message;
                // For an HTTP protocol error, other than that one transport message, the HTTP
                // status description replaces the message when it is not empty.
                if (message != "Unable to read data from the transport connection." &&
                    we.Status == WebExceptionStatus.ProtocolError)
                {
                    // With a ProtocolError status the response is read as an HttpWebResponse to
                    // get its status text.
                    string statusDescriptor = ((HttpWebResponse)we.Response).StatusDescription.ToString();
                    if (statusDescriptor != string.Empty)
                    {
                        message = statusDescriptor;
                    }
                }
                // Only the message is carried over; the original status, response and inner
                // exception are not attached to the new exception.
                throw new WebException(message);
            }

            return shipmentInfo;
        }

        /// <summary>
        /// Utility function to convert a service type enumeration to string
        /// </summary>
        /// <param name="serviceType">The service type enumeration</param>
        /// <returns>A string representing the service type, empty string if the service type cannot be converted to string</returns>
        private string ServiceTypeToString(ServiceType serviceType)
        {
            // Gives the numeric value of the enum as text, not its name, so it matches what
            // StringToServiceType parses back.
            try
            {
                return ((int) serviceType).ToString();
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Utility function to convert a string to service type enumeration
        /// </summary>
        /// <param name="text">The string representing a service type</param>
        /// <returns>The service type enumeration, <see cref="ServiceType.FEDEX_GROUND"/> is returned if the string cannot be parsed</returns>
        private ServiceType StringToServiceType(string text)
        {
            // Expects the shipping method as a number in text. Any number, even one the enum does
            // not define, casts without error.
            try
            {
                return (ServiceType) int.Parse(text);
            }
            catch
            {
            }
            // Null, non-numeric or out-of-range text such as "12abc" falls back to ground service.
            return ServiceType.FEDEX_GROUND;
        }

        /// <summary>
        /// Utility function to populate the shipment request information
        /// </summary>
        /// <param name="request">The request object to be populated</param>
        /// <param name="shipment">The shipment data to be used</param>
        private void PopulateShipmentRequest(ref ProcessShipmentRequest request, Shipment shipment)
        {
            // Computed once here and used twice below: for the recipient's Residential flag and
            // for switching ground to home delivery.
            bool isResidential = IsResidentialDelivery(shipment.Order.DeliveryPoint);

            request.WebAuthenticationDetail = new WebAuthenticationDetail();
            request.WebAuthenticationDetail.UserCredential = new WebAuthenticationCredential();
            // Credentials are read from configuration each time a request is built, under the
            // current environment prefix.
            request.WebAuthenticationDetail.UserCredential.Key = GetConfigValue<string>(environment + ".Shipper.Key");
            request.WebAuthenticationDetail.UserCredential.Password =
                GetConfigValue<string>(environment + ".Shipper.Password");

            request.ClientDetail = new ClientDetail();
            request.ClientDetail.AccountNumber =
                GetConfigValue<string>(environment + ".Shipper.AccountNumber");
            request.ClientDetail.MeterNumber = GetConfigValue<string>(environment + ".Shipper.MeterNumber");

            request.TransactionDetail = new TransactionDetail();
            // The same transaction id is used again further down to look up third-party billing.
            request.TransactionDetail.CustomerTransactionId = shipment.TransactionId;

            // The version object is sent with whatever default field values the generated class
            // gives it.
            request.Version = new VersionId();

            request.RequestedShipment = new RequestedShipment();
            request.RequestedShipment.DropoffType = DropoffType.REGULAR_PICKUP;
            // Hold at location is chosen when the method description starts with an uppercase "H";
            // the check is case-sensitive.
            bool isHoldAtLocationShipment = shipment.Order.ShippingMethodDesc.StartsWith("H");
            // This service type can still be changed to home delivery further down, once
            // residential status is applied.
            request.RequestedShipment.ServiceType = StringToServiceType(shipment.Order.ShippingMethod);
            request.RequestedShipment.PackagingType = PackagingType.YOUR_PACKAGING;

            request.RequestedShipment.TotalWeight = new Weight();
            // The total starts at zero and the loop below adds up the package weights in pounds.
            request.RequestedShipment.TotalWeight.Value = 0;
            request.RequestedShipment.TotalWeight.Units = WeightUnits.LB;

            List<ShipmentSpecialServiceType> specialServiceTypes = new List<ShipmentSpecialServiceType>();

            foreach (Package package in shipment.Packages)
            {
                // Weights from every package, including later children, are summed. For example,
                // 2.5, 1.2 and 0 add up to 3.7 lb. A null package is skipped, as the ship loop does.
                if (package != null)
                    request.RequestedShipment.TotalWeight.Value += (decimal) package.Weight;
            }

            // weight should never be 0, since the service will blow up if this happens
            if (request.RequestedShipment.TotalWeight.Value < 0.1M)
            {
                // A total of 0.05 lb, for example, is sent as 0.1 lb.
                request.RequestedShipment.TotalWeight.Value = 0.1M;
            }

            // Local current time; it is the ship timestamp unless a future delivery date applies.
            DateTime shipDate = DateTime.Now;
            // A missing date, or one earlier than this moment, ships now. A date earlier today
            // compares as past, since the time of day is part of the comparison.
            if (shipment.Order.DeliveryDate == null || shipment.Order.DeliveryDate < shipDate)
                request.RequestedShipment.ShipTimestamp = shipDate;
            else
            {
                // check to see if the delivery date is more than 10 days ahead
                TimeSpan ts = shipment.Order.DeliveryDate.Value.Date.Subtract(DateTime.Today);
                // Whole calendar days are counted from midnight today, so today plus 10 days
                // passes and today plus 11 days throws.
                if (ts.Days > 10)
                    throw new ShipException("Cannot process shipments more than 10 days in advance");

                // The requested delivery date is sent as the ship timestamp, time of day included.
                request.RequestedShipment.ShipTimestamp = shipment.Order.DeliveryDate.Value;
                // A date later today gives 0 days: it sets the timestamp but does not add the
                // future-day service.
                if (ts.Days > 0)
                    specialServiceTypes.Add(ShipmentSpecialServiceType.FUTURE_DAY_SHIPMENT);
            }

            request.RequestedShipment.Shipper = new Party();
            // The shipper party uses the same account number as the client credentials.
            request.RequestedShipment.Shipper.AccountNumber = request.ClientDetail.AccountNumber;

            request.RequestedShipment.Shipper.Contact = new Contact();
            request.RequestedShipment.Shipper.Contact.PersonName = shipment.Shipper.Name;
            request.RequestedShipment.Shipper.Contact.CompanyName = shipment.Shipper.Company;
            request.RequestedShipment.Shipper.Contact.PhoneNumber = shipment.Shipper.Phone;
            request.RequestedShipment.Shipper.Contact.EMailAddress = shipment.Shipper.Email;

            request.RequestedShipment.Shipper.Address = new Address();
            // Both street lines are always sent as a two-entry array, whatever Address2 holds.
            request.RequestedShipment.Shipper.Address.StreetLines = new string[]
                                                                        {shipment.Shipper.Address1, shipment.Shipper.Address2};
            request.RequestedShipment.Shipper.Address.City = shipment.Shipper.City;
            request.RequestedShipment.Shipper.Address.StateOrProvinceCode = shipment.Shipper.State;
            request.RequestedShipment.Shipper.Address.PostalCode = shipment.Shipper.ZipCode;
            // Only the exact text "Canada" maps to CA; every other shipper country, including
            // empty, is sent as US.
            request.RequestedShipment.Shipper.Address.CountryCode = shipment.Shipper.Country == "Canada" ? "CA" : "US";

            request.RequestedShipment.Recipient = new Party();
            request.RequestedShipment.Recipient.Contact = new Contact();
            request.RequestedShipment.Recipient.Contact.PersonName = shipment.Recipient.Name;
            request.RequestedShipment.Recipient.Contact.CompanyName = shipment.Recipient.Company;
            request.RequestedShipment.Recipient.Contact.PhoneNumber = shipment.Recipient.Phone;
            request.RequestedShipment.Recipient.Contact.EMailAddress = shipment.Recipient.Email;
            request.RequestedShipment.Recipient.Address = new Address();
            request.RequestedShipment.Recipient.Address.StreetLines = new string[]
                                                                          {shipment.Recipient.Address1, shipment.Recipient.Address2};
            request.RequestedShipment.Recipient.Address.City = shipment.Recipient.City;
            request.RequestedShipment.Recipient.Address.StateOrProvinceCode = shipment.Recipient.State;
            request.RequestedShipment.Recipient.Address.PostalCode = shipment.Recipient.ZipCode;
            // Only the exact text "USA" is mapped to a code; any other value is sent unchanged, so
            // "CA" stays "CA" and "Canada" stays "Canada".
            if (shipment.Recipient.Country == "USA")
            {
                request.RequestedShipment.Recipient.Address.CountryCode = "US";
            }
            else
            {
                request.RequestedShipment.Recipient.Address.CountryCode = shipment.Recipient.Country;
            }

            // The check gets the mapped shipper code but the unmapped recipient country text.
            if (Zenrovik.WithoutWire.Common.Shippers.Ship.IsInternationalShipment(request.RequestedShipment.Shipper.Address.CountryCode,
                shipment.Recipient.Country))
            {
                PopulateInternational(ref request, shipment);
            }

            // The flag is always sent. Setting ResidentialSpecified is what makes the XML
            // serializer emit Residential at all, even when it is false.
            request.RequestedShipment.Recipient.Address.Residential = isResidential;
            request.RequestedShipment.Recipient.Address.ResidentialSpecified = true;

            // Ground service to a residential address is sent as home delivery; every other
            // combination keeps the parsed service type.
            if ((StringToServiceType(shipment.Order.ShippingMethod) == ServiceType.FEDEX_GROUND && isResidential))
                request.RequestedShipment.ServiceType = ServiceType.GROUND_HOME_DELIVERY;

            request.RequestedShipment.ShippingChargesPayment = new Payment();

            // Billing details are looked up by the shipment's transaction id.
            Dictionary<string, string> thirdPartyBillingInfo =
                Warehouse.Library.Distributor.GetThirdPartyBillingInfo(shipment.TransactionId);
            // Third-party billing applies only when the flag key exists and its value converts to
            // true; a missing flag means the sender pays.
            if (thirdPartyBillingInfo.ContainsKey("IsThirdPartyBilling") &&
                Convert.ToBoolean(thirdPartyBillingInfo["IsThirdPartyBilling"]))
            {
                request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.THIRD_PARTY;
                request.RequestedShipment.ShippingChargesPayment.Payor = new Payor();
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty = new Party();
                // Once the flag is true, every key read below must be present, because the
                // dictionary indexer throws KeyNotFoundException for a missing key.
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber =
                    thirdPartyBillingInfo["AccountNumber"];
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Contact = new Contact();
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Contact.PersonName =
                    thirdPartyBillingInfo["PersonName"];
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Contact.CompanyName =
                    thirdPartyBillingInfo["CompanyName"];
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Contact.PhoneNumber =
                    thirdPartyBillingInfo["PhoneNumber"];
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Contact.EMailAddress =
                    thirdPartyBillingInfo["EmailAddress"];
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address = new Address();
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address.StreetLines =
                    new[] {thirdPartyBillingInfo["Address1"], thirdPartyBillingInfo["Address2"]};
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address.City =
                    thirdPartyBillingInfo["City"];
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address.StateOrProvinceCode =
                    thirdPartyBillingInfo["State"];
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address.PostalCode =
                    thirdPartyBillingInfo["ZipCode"];
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address.CountryCode =
                    thirdPartyBillingInfo["CountryCode"];
            }
            else
            {
                // The sender pays with the client account, and the payor contact is left empty.
                request.RequestedShipment.ShippingChargesPayment = new Payment();
                request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.SENDER;
                request.RequestedShipment.ShippingChargesPayment.Payor = new Payor();
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty = new Party();
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber =
                    request.ClientDetail.AccountNumber;
                request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Contact =
                    new Contact();
            }

            request.RequestedShipment.LabelSpecification = new LabelSpecification();
            // Labels are asked for as PNG images in the common 2D format on 4x6 paper stock; both
            // Specified flags are set so the serializer sends the enum values.
            request.RequestedShipment.LabelSpecification.ImageType = ShippingDocumentImageType.PNG;
            request.RequestedShipment.LabelSpecification.ImageTypeSpecified = true;
            request.RequestedShipment.LabelSpecification.LabelFormatType = LabelFormatType.COMMON2D;
            request.RequestedShipment.LabelSpecification.LabelStockType = LabelStockType.PAPER_4X6;
            request.RequestedShipment.LabelSpecification.LabelStockTypeSpecified = true;

            // PackageCount is the full array length, so null package entries are counted too.
            request.RequestedShipment.RateRequestTypes = new RateRequestType[] {RateRequestType.ACCOUNT};
            request.RequestedShipment.PackageCount = shipment.Packages.Length.ToString();

            //setup email notification for FedEx
            List<EMailNotificationRecipient> emailNotifyList = new List<EMailNotificationRecipient>();

            // Shipper notices are asked for only on delivery exceptions, and recipient notices
            // only when the shipment ships.
            if (shipment.Shipper.Email != string.Empty)
            {
                EMailNotificationRecipient shipperEmail = new EMailNotificationRecipient();
                shipperEmail.EMailAddress = shipment.Shipper.Email;
                shipperEmail.EMailNotificationRecipientType = EMailNotificationRecipientType.SHIPPER;
                shipperEmail.Format = EMailNotificationFormatType.HTML;
                shipperEmail.Localization = new Localization();
                shipperEmail.Localization.LanguageCode = "EN";
                shipperEmail.NotificationEventsRequested = new[]
                                                               {
                                                                   EMailNotificationEventType.ON_EXCEPTION
                                                               };

                emailNotifyList.Add(shipperEmail);
            }

            if (shipment.Recipient.Email != string.Empty)
            {
                EMailNotificationRecipient recipientEmail = new EMailNotificationRecipient();
                recipientEmail.EMailAddress = shipment.Recipient.Email;
                recipientEmail.EMailNotificationRecipientType = EMailNotificationRecipientType.RECIPIENT;
                recipientEmail.Format = EMailNotificationFormatType.HTML;
                recipientEmail.Localization = new Localization();
                recipientEmail.Localization.LanguageCode = "EN";
                recipientEmail.NotificationEventsRequested = new[] {EMailNotificationEventType.ON_SHIPMENT};

                emailNotifyList.Add(recipientEmail);
            }

            // The email service type is added only when at least one notice recipient was built.
            if (emailNotifyList.Count > 0)
                specialServiceTypes.Add(ShipmentSpecialServiceType.EMAIL_NOTIFICATION);

            // build special options
            if (isHoldAtLocationShipment)
            {
                // Special service types end up in this order: future day, then email, then hold at
                // location.
                specialServiceTypes.Add(ShipmentSpecialServiceType.HOLD_AT_LOCATION);
            }

            // With no special services, SpecialServicesRequested stays unset and none are sent.
            if (specialServiceTypes.Count > 0)
            {
                request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
                request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes =
                    specialServiceTypes.ToArray();

                // add ship notify list
                if (emailNotifyList.Count > 0)
                {
                    request.RequestedShipment.SpecialServicesRequested.EMailNotificationDetail =
                        new EMailNotificationDetail();
                    request.RequestedShipment.SpecialServicesRequested.EMailNotificationDetail.Recipients =
                        emailNotifyList.ToArray();
                }

                if (isHoldAtLocationShipment)
                {
                    request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail =
                        new HoldAtLocationDetail();
                    // The hold-location contact phone is the recipient's phone.
                    request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.PhoneNumber =
                        shipment.Recipient.Phone;
                    // The hold location reuses the recipient's street lines, contact name and the
                    // country code mapped above.
                    request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress =
                        new ContactAndAddress
                        {
                            Contact = new Contact { PersonName = shipment.Recipient.Name },
                            Address = new Address
                            {
                                StreetLines = request.RequestedShipment.Recipient.Address.StreetLines,
                                City = shipment.Recipient.City,
                                StateOrProvinceCode = shipment.Recipient.State,
                                PostalCode = shipment.Recipient.ZipCode,
                                CountryCode = request.RequestedShipment.Recipient.Address.CountryCode
                            
                            }
                        };
                }
            }
        }

        /// <summary>
        /// Utility function to populate package details in the shipment request
        /// </summary>
        /// <param name="packageRequest">The request object to be populated</param>
        /// <param name="sequence">The sequence number of this package</param>
        /// <param name="package">The package data to be used to populate the request</param>
        /// <param name="orderData"> the records from datbase</param>
        private void PopulatePackageDetail(ref RequestedPackageLineItem packageRequest, int sequence, Package package, OrderData orderData)
        {
            // Sequence numbers start at 1 and are sent as text.
            packageRequest.SequenceNumber = sequence.ToString();

            packageRequest.InsuredValue = new Money();
            // The insured value is always sent in US dollars, whatever the package value's origin.
            packageRequest.InsuredValue.Amount = (decimal)package.InsuredValue;
            packageRequest.InsuredValue.Currency = "USD";

            // A signature option is always requested for each package; only the option type
            // changes.
            packageRequest.SpecialServicesRequested = new PackageSpecialServicesRequested();
            packageRequest.SpecialServicesRequested.SpecialServiceTypes = new[] { PackageSpecialServiceType.SIGNATURE_OPTION };
            packageRequest.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail();
            // The four known requirements map one to one; any other value gets the service
            // default.
            if (orderData.SignatureRequirement == BusinessObjects.SignatureRequirement.Adult)
                packageRequest.SpecialServicesRequested.SignatureOptionDetail.OptionType =
                    SignatureOptionType.ADULT;
            else if (orderData.SignatureRequirement == BusinessObjects.SignatureRequirement.Direct)
                packageRequest.SpecialServicesRequested.SignatureOptionDetail.OptionType =
                    SignatureOptionType.DIRECT;
            else if (orderData.SignatureRequirement == BusinessObjects.SignatureRequirement.Indirect)
                packageRequest.SpecialServicesRequested.SignatureOptionDetail.OptionType =
                    SignatureOptionType.INDIRECT;
            else if (orderData.SignatureRequirement == BusinessObjects.SignatureRequirement.NoSignature)
                packageRequest.SpecialServicesRequested.SignatureOptionDetail.OptionType =
                    SignatureOptionType.NO_SIGNATURE_REQUIRED;
            else
                packageRequest.SpecialServicesRequested.SignatureOptionDetail.OptionType =
                    SignatureOptionType.SERVICE_DEFAULT;

            // Every package is declared as a box.
            packageRequest.PhysicalPackaging = PhysicalPackagingType.BOX;

            packageRequest.Weight = new Weight();
            packageRequest.Weight.Value = (decimal)package.Weight;
            packageRequest.Weight.Units = WeightUnits.LB;

            // Each package weight has the same 0.1 lb floor as the shipment total.
            if (packageRequest.Weight.Value < 0.1M)
            {
                packageRequest.Weight.Value = 0.1M;
            }

            // Dimensions are sent only when the RequireBoxSize setting is on. A unit other than
            // exactly "IN" or "CM" leaves Units unassigned.
            if (RequireBoxSize)
            {
                packageRequest.Dimensions = new Dimensions();
                packageRequest.Dimensions.Height = package.Height;
                packageRequest.Dimensions.Width = package.Width;
                packageRequest.Dimensions.Length = package.Length;
                if (package.Unit == "IN")
                {
                    packageRequest.Dimensions.Units = LinearUnits.IN;
                }
                else if (package.Unit == "CM")
                {
                    packageRequest.Dimensions.Units = LinearUnits.CM;
                }
            }

            // There are always exactly three reference slots: invoice, PO and customer reference
            // by default. The loop below can re-map each slot from a configured field name.
            packageRequest.CustomerReferences = new[]
                                              {
                                                  new CustomerReference(), new CustomerReference(),
                                                  new CustomerReference()
                                              };
            packageRequest.CustomerReferences[0].CustomerReferenceType = CustomerReferenceType.INVOICE_NUMBER;

            //Below is default value of invoice number and if any other field is selected for Invoice number in WW setup sheet
            //that will be added to the below string

            string invoiceNumber;
            // With LP breakdown, the invoice reference names the item and is cut to 40 characters:
            // invoice "INV1001" with item "WIDGET" gives "INV1001 Item: WIDGET" (20 characters) in
            // full, while a 55-character result keeps only its first 40.
            if (AutoLPBreakdownByItem || LpBreakdown)
            {
                invoiceNumber = string.Format("{0} Item: {1}", orderData.InvoiceNumber, package.ItemText);
                invoiceNumber = invoiceNumber.Substring(0, (invoiceNumber.Length > 40) ? 40 : invoiceNumber.Length);

                packageRequest.CustomerReferences[0].Value = invoiceNumber;
            }
            else
            {
                packageRequest.CustomerReferences[0].Value = orderData.InvoiceNumber;
            }

            packageRequest.CustomerReferences[1].CustomerReferenceType = CustomerReferenceType.P_O_NUMBER;
            packageRequest.CustomerReferences[1].Value = orderData.PurchaseOrderNumber;

            packageRequest.CustomerReferences[2].CustomerReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE;
            packageRequest.CustomerReferences[2].Value = orderData.CustomerReferenceNumber;


            // The position in the array, counted from 1, picks which ReferenceNumber setting rules
            // that slot.
            int count = 0;
            foreach (CustomerReference customerRef in packageRequest.CustomerReferences)
            {
                count += 1;
               
                string refFieldData;
                switch (count)
                {
                    case 1:
                        refFieldData = ReferenceNumber1;
                        break;
                    case 2:
                        refFieldData = ReferenceNumber2;
                        break;
                    case 3:
                        refFieldData = ReferenceNumber3;
                        break;
                    default:
                        refFieldData = string.Empty;
                        break;
                }

                // A recognized field name replaces both type and value. An unknown or empty name
                // leaves the slot's default from above. Several names map to CUSTOMER_REFERENCE,
                // so two slots can end up with the same type.
                switch (refFieldData)
                {
                    case "InvoiceNumber":

                        customerRef.CustomerReferenceType = CustomerReferenceType.INVOICE_NUMBER;
                        if (AutoLPBreakdownByItem || LpBreakdown)
                        {
                            // This builds the same 40-character item-qualified invoice text as the
                            // default slot does.
                            invoiceNumber = string.Format("{0} Item: {1}", orderData.InvoiceNumber, package.ItemText);
                            invoiceNumber = invoiceNumber.Substring(0,
                                (invoiceNumber.Length > 40) ? 40 : invoiceNumber.Length);

                            customerRef.Value = invoiceNumber;
                        }
                        else
                        {
                            customerRef.Value = orderData.InvoiceNumber;
                        }
                        break;

                    case "PONumber":

                        customerRef.CustomerReferenceType = CustomerReferenceType.P_O_NUMBER;
                        customerRef.Value = orderData.PurchaseOrderNumber;

                        break;

                    case "CustomerReferenceNumber":

                        customerRef.CustomerReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE;
                        customerRef.Value = orderData.CustomerReferenceNumber;

                        break;

                    case "CustomerClass":

                        customerRef.CustomerReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE;
                        customerRef.Value = orderData.CustomerClass;

                        break;

                    case "LPNumber":

                        customerRef.CustomerReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE;
                        customerRef.Value = package.LPNumber;

                        break;

                    case "BillingCode":
                        customerRef.CustomerReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE;
                        customerRef.Value = orderData.BillingCode;
                        break;

                    default:

                        break;
                }
            }
        }

        /// <summary>
        /// Utility function to populate international shipping 
        /// </summary>
        /// <param name="request">The request object to be populated</param>
        /// <param name="shipment">The shipment data to be used</param>
        private void PopulateInternational(ref ProcessShipmentRequest request, Shipment shipment)
        {
            // Collects the customs value of every detail line, whether it starts a new commodity
            // or merges into an existing one.
            decimal totalCustomValue = 0;
            request.RequestedShipment.CustomsClearanceDetail = new CustomsClearanceDetail();

            request.RequestedShipment.CustomsClearanceDetail.DutiesPayment = new Payment();
            // Duties are always billed to the recipient.
            request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.PaymentType = PaymentType.RECIPIENT;
            // The shipment's document-only flag picks between documents and non-documents content.
            request.RequestedShipment.CustomsClearanceDetail.DocumentContent =
                (shipment.DocumentOnlyInd
                     ? InternationalDocumentContentType.DOCUMENTS_ONLY
                     : InternationalDocumentContentType.NON_DOCUMENTS);
            
            CommercialInvoice commercialInvoice = new CommercialInvoice();

            // Terms of sale are always sent as FOB/FCA.
            commercialInvoice.TermsOfSale = TermsOfSaleType.FOB_OR_FCA;

            List<Commodity> commodities = new List<Commodity>();

            // Detail lines from all non-null packages are merged into commodities keyed on
            // description, country of manufacture and harmonized code, compared by ordinal
            // ignoring case.
            foreach (Package package in shipment.Packages)
            {
                if (package == null)
                    continue;
                foreach (LPDetailsInfo lpDetailsInfo in package.LPDetailsInfos)
                {
                    // Commodities are never added with a duplicate key, so at most one existing
                    // commodity can match this line.
                    bool add = true;
                        foreach (var commodity in commodities)
                        {
                          
                            if ( commodity.Description.Equals(lpDetailsInfo.ItemGenericDescription,StringComparison.OrdinalIgnoreCase)
                                && commodity.CountryOfManufacture.Equals(lpDetailsInfo.CountryOfMFG,StringComparison.OrdinalIgnoreCase)
                                && commodity.HarmonizedCode.Equals(lpDetailsInfo.HarmonizedCode,StringComparison.OrdinalIgnoreCase))
                            {
                                // Worked merge: a commodity from quantity 2 at cost 5.00 and gross
                                // weight 1.5 holds quantity "2", value 10.00 and weight 3. Merging
                                // quantity 3 of the same item gives quantity "5", weight 3 + 4.5 =
                                // 7.5 and value 10 + 15 = 25.
                                commodity.Quantity = decimal.Round(Convert.ToDecimal(commodity.Quantity) + lpDetailsInfo.Quantity, 0).ToString();
                                // Weight is rounded only when a commodity is created; the weights
                                // added while merging keep their decimals.
                                decimal previousWeight = commodity.Weight != null ? commodity.Weight.Value : 0;
                                commodity.Weight = new Weight();
                                commodity.Weight.Value = previousWeight + (lpDetailsInfo.GrossWeight * lpDetailsInfo.Quantity);
                                commodity.Weight.Units = WeightUnits.LB;
                                decimal previousValue = commodity.CustomsValue.Amount;
                                commodity.CustomsValue = new Money();
                                commodity.CustomsValue.Currency = "USD";
                                // UnitPrice stays at the first line's standard cost; only the
                                // total customs value grows.
                                commodity.CustomsValue.Amount = previousValue + lpDetailsInfo.StandardCost*lpDetailsInfo.Quantity;
                                totalCustomValue += lpDetailsInfo.StandardCost*lpDetailsInfo.Quantity;
                                add = false;
                            }
                        }
                       if(add)
                       {
                        Commodity commodity = new Commodity();
                        commodity.Description = lpDetailsInfo.ItemGenericDescription;
                        commodity.QuantityUnits = "EA";
                        commodity.CountryOfManufacture = lpDetailsInfo.CountryOfMFG;
                        // decimal.Round with no mode rounds half to even, so a quantity of 2.5
                        // becomes "2" and 3.5 becomes "4".
                        commodity.Quantity = decimal.Round(lpDetailsInfo.Quantity, 0).ToString();
                        commodity.UnitPrice = new Money();
                        commodity.UnitPrice.Currency = "USD";
                        commodity.UnitPrice.Amount = lpDetailsInfo.StandardCost;
                        commodity.CustomsValue = new Money();
                        commodity.CustomsValue.Currency = "USD";
                        commodity.CustomsValue.Amount = lpDetailsInfo.StandardCost*lpDetailsInfo.Quantity;
                        // The shipment customs value sums every line's value, here and where a
                        // line merges into a commodity.
                        totalCustomValue += commodity.CustomsValue.Amount;

                        commodity.Weight = new Weight();
                        // The first line's weight is the per-unit gross weight times quantity,
                        // rounded to whole pounds with half to even.
                        commodity.Weight.Value = decimal.Round(lpDetailsInfo.GrossWeight * lpDetailsInfo.Quantity, 0);
                        commodity.Weight.Units = WeightUnits.LB;
                        commodity.HarmonizedCode = lpDetailsInfo.HarmonizedCode;
                        commodities.Add(commodity);
                       }
                }
            }

            // NumberOfPieces counts the non-null packages that hold at least one matching line, so
            // an item found in packages 1 and 3 gets "2" however many lines match.
            foreach (var commodity in commodities)
            {
                int numberOfPiecesCount = 0;
                foreach (Package package in shipment.Packages)
                {
                    if (package == null)
                        continue;
                    foreach (LPDetailsInfo lpDetailsInfo in package.LPDetailsInfos)
                    {
                        if (commodity.Description.Equals(lpDetailsInfo.ItemGenericDescription, StringComparison.OrdinalIgnoreCase)
                                    && commodity.CountryOfManufacture.Equals(lpDetailsInfo.CountryOfMFG, StringComparison.OrdinalIgnoreCase)
                                    && commodity.HarmonizedCode.Equals(lpDetailsInfo.HarmonizedCode, StringComparison.OrdinalIgnoreCase))
                        {
                            numberOfPiecesCount ++;
                            // Stops at the first match so a package counts at most once for this
                            // commodity.
                            break;
                        }
                    }
                }
                commodity.NumberOfPieces = numberOfPiecesCount.ToString();
            }

            request.RequestedShipment.CustomsClearanceDetail.Commodities = commodities.ToArray();

            request.RequestedShipment.CustomsClearanceDetail.CustomsValue = new Money();
            request.RequestedShipment.CustomsClearanceDetail.CustomsValue.Currency = "USD";
            // Shipment customs value is the sum over all lines, in US dollars.
            request.RequestedShipment.CustomsClearanceDetail.CustomsValue.Amount = totalCustomValue;
        }

        /// <summary>
        /// Utility function to retrieve the post-shipping information into <see cref="ShippedPackageInfo"/> object
        /// </summary>
        /// <param name="completedShipmentDetail"></param>
        /// <param name="completedPackageDetail"></param>
        /// <param name="packageShipmentInfo"></param>
        /// <param name="shipDate"></param>
        private void ProcessReplyData(CompletedShipmentDetail completedShipmentDetail,
            CompletedPackageDetail completedPackageDetail, ref ShippedPackageInfo packageShipmentInfo, DateTime shipDate)
        {
            // The parameter is passed by reference, so a newly created object lands in the
            // caller's array slot.
            if (packageShipmentInfo == null)
                packageShipmentInfo = new ShippedPackageInfo();

            try
            {
                // The delivery date is chosen in this order: the reply's commit date, then its
                // delivery date, then the ship timestamp plus 7 days. A missing operational detail
                // makes both checks false.
                if (completedShipmentDetail.OperationalDetail?.CommitDateSpecified == true)
                    packageShipmentInfo.DeliveryDate = completedShipmentDetail.OperationalDetail.CommitDate;
                else if (completedShipmentDetail.OperationalDetail?.DeliveryDateSpecified == true)
                    packageShipmentInfo.DeliveryDate = completedShipmentDetail.OperationalDetail.DeliveryDate;
                else
                    packageShipmentInfo.DeliveryDate = shipDate.AddDays(7);
            }
            catch
            {
            }
            // Each field is read inside its own try block, so a missing part of the reply leaves
            // only that field unset. With no package rating, for example, weight and cost stay
            // unset but the label is still read.
            try
            {
                packageShipmentInfo.TrackingNumber =
                    completedPackageDetail.TrackingIds[0].TrackingNumber;
            }
            catch
            {
            }
            try
            {
                // The stored weight is the first rate detail's billing weight converted to float,
                // not the weight that was sent.
                packageShipmentInfo.Weight =
                    (float)completedPackageDetail.PackageRating.PackageRateDetails[0].BillingWeight.Value;
            }
            catch
            {
            }
            try
            {
                // Cost is the first rate detail's net charge, converted to float.
                packageShipmentInfo.Cost =
                    (float)completedPackageDetail.PackageRating.PackageRateDetails[0].NetCharge.Amount;
            }
            catch
            {
            }
            try
            {
                // Only the first label part's image is kept.
                packageShipmentInfo.Label = completedPackageDetail.Label.Parts[0].Image;
            }
            catch
            {
            }
        }
    }
}
