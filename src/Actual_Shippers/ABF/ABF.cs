/*
 * Books a shipment with the carrier's web service by turning a Shipment into a URL query string,
 * sending it with an HTTP GET and reading back an XML reply. Ship first checks the package count.
 * PopulateShipmentRequest and then PopulatePackageDetail append their parameters to one
 * StringBuilder, and InvokeService puts the configured secure ID in front before TransmitXml sends
 * it. The reply's ProNumber becomes the tracking number, and its two document links are downloaded
 * as label and imageBOL bytes. The environment read in the constructor picks the configuration
 * keys that supply the service URL and the secure ID.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using Zenrovik.BusinessObjects;
using Zenrovik.Common;
using Zenrovik.WithoutWire.Warehouse.Library;
using Zenrovik.WithoutWire.Common.Shippers;
using System.Linq;
namespace Zenrovik.WithoutWire.Common.Shippers.Actual_Shippers.ABF
{
    /// <summary>
    /// Ship.GetShipper finds this class through its direct base type Shipper and its class name,
    /// and creates it through the protected parameterless constructor below.
    /// </summary>
    public class ABF : Shipper
    {
        /// <summary>
        /// Static, so every ABF instance shares one URL; each construction overwrites it, and the
        /// static TransmitXml reads whatever was stored last.
        /// </summary>
        private static string serviceUrl;
        /// <summary>
        /// Prefix for environment-specific keys such as "&lt;Environment&gt;.WebService.Url" and
        /// "&lt;Environment&gt;.Shipper.SecureID"; the value "Test" also adds Test=Y to the
        /// request.
        /// </summary>
        private string environment;

        #region Properties
        
        public override string Name
        {
            get { return "ABF"; }
        }

        public override string Caption
        {
            get { return "ABF Shipping"; }
        }

        public override string ShipPrompt
        {
            get { return "Print ABF shipping labels?"; }
        }

        public override int MaxWeightResidential
        {
            get { return 50000; }
        }

        public override int MaxWeightBusiness
        {
            get { return 50000; }
        }
        #endregion

        /// <summary>
        /// Environment must be read first because the URL key is built from it: with Environment
        /// "Test", the URL comes from "Test.WebService.Url".
        /// </summary>
        protected ABF()
        {
            environment = GetConfigValue<string>("Environment");
            serviceUrl = GetConfigValue<string>(environment+".WebService.Url");            
        }

        public override Dictionary<string, string> GetShippingMethods()
        {
            return GetConfigValue<Dictionary<string, string>>("ShippingMethod");
        }


        /// <summary>
        /// Returns the configured carrier method when the attribute is a key of the ShippingMethod
        /// map; any other attribute gets the single "ShippingMethodDefault" value, so an unknown
        /// method does not fail here.
        /// </summary>
        public override object GetDefaultShipMethod(string shipMethodAttribute)
        {
            Dictionary<string, string> shipMethods = GetShippingMethods();
            object ret;

            if (shipMethods.ContainsKey(shipMethodAttribute))
            {
                ret = shipMethods[shipMethodAttribute];
            }
            else
            {
                ret = GetConfigValue<string>("ShippingMethodDefault");
            }

            return ret;
        }

        /// <summary>
        /// Validates the package count, builds the query from shipment and packages, calls the
        /// service and maps its reply into a ShippedShipmentInfo. Every package gets the same
        /// ProNumber as its tracking number and the same label bytes, so callers receive one label
        /// for the whole shipment, repeated per package.
        /// </summary>
        public override ShippedShipmentInfo Ship(Shipment shipment)
        {
            if(shipment == null)
                throw new ShipException("shipment cannot be null");

            // A shipment must carry between 1 and 15 packages. Both limits are checked before
            // anything is built or sent, and these ShipExceptions are thrown outside the try
            // block, so they are not logged.
            if(shipment.Packages.Length == 0)
                throw new ShipException("no packages specified");
            else if(shipment.Packages.Length > 15)
                throw new ShipException("too many packages specified");
            else
            {
                // Any failure inside is logged and rethrown as a new ShipException that carries
                // only the message. This covers the missing-configuration ShipExceptions from
                // PopulateShipmentRequest, XML errors and the service's own error text.
                try
                {
                    StringBuilder shipXML = new StringBuilder(string.Empty);

                    // Shipment parameters go in before package parameters, into the same builder
                    // that InvokeService then prefixes with the secure ID.
                    PopulateShipmentRequest(ref shipXML, shipment);
                    PopulatePackageDetail(ref shipXML, shipment.Packages);


                    ShipmentABFResponse result = InvokeService(shipXML);

                    ShippedShipmentInfo info = new ShippedShipmentInfo();


                    // The service assigns the ProNumber because the request sends ProAutoAssign=Y.
                    info.Shipment.TrackingNumber = result.ProNumber;
                    info.Packages = new ShippedPackageInfo[shipment.Packages.Length];


                    // The label bytes go on every package below, while the Document bytes are
                    // stored once on the shipment.
                    byte[] imageLabel = FileHelper.DownloadAndConvertPDFToByte(result.LabelDocument);

                    byte[] imageBOL = FileHelper.DownloadAndConvertPDFToByte(result.Document);
                    info.Shipment.imageBOL = imageBOL;

                    for (int i = 0; i < shipment.Packages.Length; i++)
                    {
                        info.Packages[i] = new ShippedPackageInfo();
                        info.Packages[i].TrackingNumber = result.ProNumber;
                        info.Packages[i].Label = imageLabel;
                    }

                    DateTime deliveryDate = DateTime.Now;
                    // Takes the later of the order's delivery date and now: an order date two days
                    // ahead is kept, while a past or missing date is replaced by the current time.
                    info.Shipment.DeliveryDate = (shipment.Order.DeliveryDate > deliveryDate ? (DateTime)shipment.Order.DeliveryDate : deliveryDate);

                    return info;
                }
                catch(Exception ex)
                {
                    LogErrors.LogWebErrors(ex);
                    // Add additional info
                    string msg = ex.Message;
                    // When a service error mentions the consignee, the recipient's address lines,
                    // city, state and zip are appended, so the rejected address shows in the
                    // message.
                    if (msg.Contains("Consignee"))
                    {
                        msg += String.Format("{0} {1} {2} {3} {4}", shipment.Recipient.Address1, shipment.Recipient.Address2, shipment.Recipient.City, shipment.Recipient.State, shipment.Recipient.ZipCode);
                    }

                    throw new ShipException(msg);
                }
            }
        }

        /// <summary>
        /// Sends the whole request as the query string of a GET to serviceUrl and returns the
        /// response body as text. A constructor must already have set the static serviceUrl.
        /// </summary>
        private static string TransmitXml(string requestString)
        {
            Uri uri = new Uri(serviceUrl + "?" + requestString);
            WebRequest req = WebRequest.Create(uri);
            using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
            {
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string responseFromServer = reader.ReadToEnd();
                reader.Close();
                dataStream.Close();
                response.Close();
                return responseFromServer;             
            }
        
        }

        /// <summary>
        /// The request text starts with "&amp;", so the join gives "ID=&lt;secure
        /// ID&gt;&amp;DL=2&amp;...". The secure ID is read on every call from the key for the
        /// current environment.
        /// </summary>
        private ShipmentABFResponse InvokeService(object request)
        {
            string secureID = GetConfigValue<string>(environment + ".Shipper.SecureID");
            //send order-details
            string requestString = "ID=" + secureID + request;
            string result = TransmitXml(requestString);

            StringReader sr = new StringReader(result);
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading the reply does not fetch any external DTD or entity that
            // it references.
            xmlDoc.XmlResolver = null;
            
            xmlDoc.Load(sr);
            // NUMERRORS under the root ABF element gates the reply: any text other than "0" throws
            // with the first ERRORMESSAGE found, and Ship turns that into a ShipException.
            XmlNode numErrorsNode = xmlDoc.SelectSingleNode("/ABF/NUMERRORS/text()");

            if (numErrorsNode.Value != "0")
            {
                 XmlNode errorMessageNode = xmlDoc.SelectSingleNode("//ERROR/ERRORMESSAGE/text()");
                 throw new Exception (errorMessageNode.Value);
            }

            // Each value comes from the first matching element anywhere in the reply. Ship uses
            // ProNumber, Document and LabelDocument, but not Confirmation.
            ShipmentABFResponse abfResponse = new ShipmentABFResponse();
            //Confirmation
            XmlNode confirmationNode = xmlDoc.SelectSingleNode("//CONFIRMATION/text()");
            abfResponse.Confirmation = confirmationNode.Value;
            //Document
            XmlNode documentNode = xmlDoc.SelectSingleNode("//DOCUMENT/text()");
            abfResponse.Document = documentNode.Value;
            //Label Document
            XmlNode labelDocumentNode = xmlDoc.SelectSingleNode("//LABELDOCUMENT/text()");
            abfResponse.LabelDocument = labelDocumentNode.Value;

            //ProNumber
            XmlNode proNumberNode = xmlDoc.SelectSingleNode("//PRONUMBER/text()");
            abfResponse.ProNumber = proNumberNode.Value;

            return abfResponse;
        }

        #region Private Methods

        /// <summary>
        /// Appends sender, consignee, options, reference numbers and accessorial flags as
        /// name=value pairs, each starting with "&amp;". Free-text values go through
        /// Uri.EscapeDataString, so a space becomes %20 and an "&amp;" inside a name cannot split
        /// the query. Address lines are joined with a space and trimmed, so "12 Main St" with an
        /// empty Address2 is sent as "12 Main St".
        /// </summary>
        private void PopulateShipmentRequest(ref StringBuilder shipXML, Shipment shipment)
        {
            //Request information
            //Data Level
            StringBuilder query = new StringBuilder(string.Empty);

            // Fixed opening parameters; Test=Y is added only when the environment is exactly
            // "Test".
            query.Append("&DL=2");
            //Test
            if (environment == "Test")
               query.Append("&Test=Y");
            //Requester Type
            query.Append("&RequesterType=1");
            //Pay Terms
            query.Append("&PayTerms=P");//P=Prepaid
            // Requestor Information
            query.Append("&RequesterName=" + Uri.EscapeDataString(shipment.Shipper.Name));
            query.Append("&RequesterPhone=" + Uri.EscapeDataString(shipment.Shipper.Phone));
            query.Append("&RequesterEmail=" + Uri.EscapeDataString(shipment.Shipper.Email));
            //Shipper
            query.Append("&ShipContact=" + Uri.EscapeDataString(shipment.Shipper.Name));
            query.Append("&ShipName=" + Uri.EscapeDataString(shipment.Shipper.Company));
            query.Append("&ShipAddress=" + Uri.EscapeDataString((shipment.Shipper.Address1 + " " + shipment.Shipper.Address2).Trim()));
            query.Append("&ShipCity=" + Uri.EscapeDataString(shipment.Shipper.City));
            query.Append("&ShipState=" + Uri.EscapeDataString(shipment.Shipper.State));
            query.Append("&ShipZip=" + Uri.EscapeDataString(shipment.Shipper.ZipCode));
            query.Append("&ShipCountry=" + Uri.EscapeDataString(shipment.Shipper.Country));
            query.Append("&ShipPhone=" + Uri.EscapeDataString(shipment.Shipper.Phone));
            query.Append("&ShipEmail=" + Uri.EscapeDataString(shipment.Shipper.Email));
            //Consignee
            query.Append("&ConsContact=" + Uri.EscapeDataString(shipment.Recipient.Name));
            query.Append("&ConsName=" + Uri.EscapeDataString(shipment.Recipient.Company));
            query.Append("&ConsAddress=" + Uri.EscapeDataString((shipment.Recipient.Address1 + " " + shipment.Recipient.Address2).Trim()));
            query.Append("&ConsCity=" + Uri.EscapeDataString(shipment.Recipient.City));
            query.Append("&ConsState=" + Uri.EscapeDataString(shipment.Recipient.State));
            query.Append("&ConsZip=" + Uri.EscapeDataString(shipment.Recipient.ZipCode));
            // A "ShippingCountry" config entry keyed by the recipient country wins. When it is
            // empty the recipient country is used, and an empty recipient country becomes "US".
            // Example: recipient "CA" with no mapping is sent as "CA" and later adds Acc_BOND=Y.
            string internationalCountry = Configuration.GetConfigValue<string>(this, "ShippingCountry", shipment.Recipient.Country);
            if (internationalCountry == string.Empty)
            {
                internationalCountry = (shipment.Recipient.Country != string.Empty) ? shipment.Recipient.Country : "US";
            }
            query.Append("&ConsCountry=" + Uri.EscapeDataString(internationalCountry));
            query.Append("&ConsPhone=" + Uri.EscapeDataString(shipment.Recipient.Phone));
            query.Append("&ConsEmail=" + Uri.EscapeDataString(shipment.Recipient.Email));
            //Ship Date
            query.Append("&ShipDate=" + Uri.EscapeDataString(DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)));
            //Pro Number Auto-assign
            query.Append("&ProAutoAssign=Y");
            //Optionals     
            if (shipment.Order.QuoteID != string.Empty)
            {
                // Optional values are added only when non-empty, so an order without a quote or
                // instructions leaves these keys out.
                query.Append("&QuoteID=" + Uri.EscapeDataString(shipment.Order.QuoteID));
            }
            if (shipment.Order.SpecialInstructions != string.Empty)
            {
                query.Append("&Instructions=" + Uri.EscapeDataString(shipment.Order.SpecialInstructions));
            }
            // AT is the current hour, cut down to the full hour in 24-hour form; at 14:37 it sends
            // "14:00".
            query.Append("&AT=" + Uri.EscapeDataString(DateTime.Now.ToString("HH") + ":00"));

            //Reference Numbers
            for (int refNumberIdx = 0; refNumberIdx < 3; refNumberIdx++)
            {
                // Reads the three reference-number settings in order; each one names which order
                // value to send.
                string refNumber;
                switch (refNumberIdx)
                {
                    case 0:
                        refNumber = ReferenceNumber1;
                        break;
                    case 1:
                        refNumber = ReferenceNumber2;
                        break;
                    case 2:
                        refNumber = ReferenceNumber3;
                        break;
                    default:
                        refNumber = string.Empty;
                        break;
                }

                // Maps a setting to its query key: InvoiceNumber sends the transaction ID as Bol,
                // PONumber as PO1, CustomerReferenceNumber as CRN1 and CustomerClass as CRN2. Any
                // other value adds nothing, and the same setting chosen twice adds its key twice.
                switch (refNumber)
                {
                    case "InvoiceNumber":
                        query.Append("&Bol=" + Uri.EscapeDataString(shipment.TransactionId));
                        break;
                    case "PONumber":
                        query.Append("&PO1=" + Uri.EscapeDataString(shipment.Order.PurchaseOrderNumber));
                        break;
                    case "CustomerReferenceNumber":
                        query.Append("&CRN1=" + Uri.EscapeDataString(shipment.Order.CustomerReferenceNumber));
                        break;
                    case "CustomerClass":
                        query.Append("&CRN2=" + Uri.EscapeDataString(shipment.Order.CustomerClass));
                        break;
                }
            }

            //Accessorials
            if (shipment.Order.LiftgateDelivery)
                query.Append("&Acc_GRD_DEL=Y");
            if (shipment.Order.InsideDelivery)
                query.Append("&Acc_IDEL=Y");
            // The residential flag depends on IsResidentialDelivery applied to the order's
            // delivery point, while the other flags come straight from order options.
            if (IsResidentialDelivery(shipment.Order.DeliveryPoint))
                query.Append("&Acc_RDEL=Y");
            if (shipment.Order.ArrivalNotification)
                query.Append("&Acc_ARR=Y");
            // Acc_BOND=Y is added for every resolved consignee country other than exactly "US".
            if (internationalCountry != "US")
                query.Append("&Acc_BOND=Y");
            //Label Format
            query.Append("&FileFormat=A");

            // LabelFormat and LabelNum must both be configured. If either is missing, this throws
            // before the request is sent, and Ship's catch rewraps the error.
            string labelFormat = Configuration.GetConfigValue<string>(this, "LabelFormat");
            if (string.IsNullOrEmpty(labelFormat))
            {
                throw new ShipException("Label Format not configured");
            }
            query.Append(string.Format("&LabelFormat={0}", labelFormat));

            string labelNum = Configuration.GetConfigValue<string>(this, "LabelNum");
            if (string.IsNullOrEmpty(labelNum))
            {
                throw new ShipException("Label Number not configured");
            }
            query.Append(string.Format("&LabelNum={0}", labelNum));

            shipXML.Append(query);
        }

        /// <summary>
        /// Adds one numbered group of parameters per package, so the service sees the packages in
        /// array order.
        /// </summary>
        private void PopulatePackageDetail(ref StringBuilder shipXML, Package[] packages)
        {
            StringBuilder query = new StringBuilder(string.Empty);

            for (int i = 0; i < packages.Length; i++)
            {
                // Keys are numbered from 1, so the second package sends HN2, HT2, PN2 and so on.
                // Each package counts as one handling unit with its Cartons as the piece count.
                // Only the weight uses invariant culture, so 12.5 is sent as "12.5" whatever the
                // server locale.
                int packageNum = i + 1;
                // Handling Count
                query.Append(string.Format("&HN{0}=1", packageNum ));
                // Handling Type
                query.Append(string.Format("&HT{0}=PLT", packageNum));
                // Piece Count
                query.Append(string.Format("&PN{0}={1}", packageNum, packages[i].Cartons));
                // Piece Type
                query.Append(string.Format("&PT{0}=CTN", packageNum));
                // Weight
                query.Append(string.Format(CultureInfo.InvariantCulture, "&WT{0}={1}", packageNum, packages[i].Weight));
                // Rate Class
                query.Append(string.Format("&CL{0}={1}", packageNum, packages[i].Class));
                // Cubic Feet
                query.Append(string.Format("&CB{0}={1}", packageNum, packages[i].Cube));
                // A description is sent only when non-empty and is escaped like the other free
                // text.
                if (packages[i].Description.Length > 0)
                    query.Append(string.Format("&Desc{0}={1}", packageNum, Uri.EscapeDataString(packages[i].Description)));
            }

            shipXML.Append(query);
        }
        #endregion
    }
}
