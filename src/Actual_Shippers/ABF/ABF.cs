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
    /// Carrier for one freight line: builds a GET query string from the shipment, sends it with a
    /// configured secure ID and reads the XML reply for the PRO number and document URLs.
    /// </summary>
    public class ABF : Shipper
    {
        /// <summary>
        /// Static, so every constructed instance overwrites it; TransmitXml reads whichever
        /// environment's URL was loaded last.
        /// </summary>
        private static string serviceUrl;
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
        /// Non-public because Ship.GetShipper finds shippers by reflection through the
        /// parameterless non-public constructor.
        /// </summary>
        protected ABF()
        {
            // The environment name prefixes later config keys, so "Test" reads
            // "Test.WebService.Url" and "Test.Shipper.SecureID".
            environment = GetConfigValue<string>("Environment");
            serviceUrl = GetConfigValue<string>(environment+".WebService.Url");            
        }

        public override Dictionary<string, string> GetShippingMethods()
        {
            return GetConfigValue<Dictionary<string, string>>("ShippingMethod");
        }


        /// <summary>
        /// Falls back to the "ShippingMethodDefault" config value when the attribute has no entry
        /// in the ShippingMethod map.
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

        public override ShippedShipmentInfo Ship(Shipment shipment)
        {
            if(shipment == null)
                throw new ShipException("shipment cannot be null");

            // Accepts 1 to 15 packages; each one becomes a numbered handling unit, HN1 to HN15 at
            // most.
            if(shipment.Packages.Length == 0)
                throw new ShipException("no packages specified");
            else if(shipment.Packages.Length > 15)
                throw new ShipException("too many packages specified");
            else
            {
                // Any failure in building, sending, parsing or downloading is logged and rethrown
                // as a ShipException carrying only the message.
                try
                {
                    StringBuilder shipXML = new StringBuilder(string.Empty);

                    // The shipment fields must come first, because InvokeService prepends "ID=..."
                    // and every appended field begins with "&".
                    PopulateShipmentRequest(ref shipXML, shipment);
                    PopulatePackageDetail(ref shipXML, shipment.Packages);


                    ShipmentABFResponse result = InvokeService(shipXML);

                    ShippedShipmentInfo info = new ShippedShipmentInfo();


                    info.Shipment.TrackingNumber = result.ProNumber;
                    // One PRO number covers the whole shipment, so every package gets the same
                    // tracking number and the same label bytes.
                    info.Packages = new ShippedPackageInfo[shipment.Packages.Length];


                    // LabelDocument and Document are URLs taken from the reply, so each is a
                    // further download that can fail after the carrier has already booked the
                    // shipment.
                    byte[] imageLabel = FileHelper.DownloadAndConvertPDFToByte(result.LabelDocument);

                    byte[] imageBOl = FileHelper.DownloadAndConvertPDFToByte(result.Document);
                    info.Shipment.imageBOL = imageBOl;

                    for (int i = 0; i < shipment.Packages.Length; i++)
                    {
                        info.Packages[i] = new ShippedPackageInfo();
                        info.Packages[i] = new ShippedPackageInfo();
                        info.Packages[i].TrackingNumber = result.ProNumber;
                        info.Packages[i].Label = imageLabel;
                    }

                    DateTime deliveryDate = DateTime.Now;
                    // Uses the order's delivery date only when it is later than now; otherwise the
                    // current time.
                    info.Shipment.DeliveryDate = (shipment.Order.DeliveryDate > deliveryDate ? (DateTime)shipment.Order.DeliveryDate : deliveryDate);

                    return info;
                }
                catch(Exception ex)
                {
                    LogErrors.LogWebErrors(ex);
                    // Add additional info
                    string msg = ex.Message;
                    // Messages naming the consignee get the recipient address appended so it can
                    // be checked, for example "...Consignee... 12 Main St  Springfield IL 62701".
                    if (msg.Contains("Consignee"))
                    {
                        msg += String.Format("{0} {1} {2} {3} {4}", shipment.Recipient.Address1, shipment.Recipient.Address2, shipment.Recipient.City, shipment.Recipient.State, shipment.Recipient.ZipCode);
                    }

                    throw new ShipException(msg);
                }
            }
        }

        /// <summary>
        /// The whole request, the secure ID included, travels in the URL query.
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

        private ShipmentABFResponse InvokeService(object request)
        {
            string secureID = GetConfigValue<string>(environment + ".Shipper.SecureID");
            //send order-details
            string requestString = "ID=" + secureID + request;
            string result = TransmitXml(requestString);

            StringReader sr = new StringReader(result);
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver keeps the reply from loading external DTDs or entities.
            xmlDoc.XmlResolver = null;
            
            xmlDoc.Load(sr);
            XmlNode numErrorsNode = xmlDoc.SelectSingleNode("/ABF/NUMERRORS/text()");

            // NUMERRORS must be present; if it is missing, SelectSingleNode returns null and the
            // Value access throws.
            if (numErrorsNode.Value != "0")
            {
                 // Only the first ERRORMESSAGE is reported, whatever the count.
                 XmlNode errorMessageNode = xmlDoc.SelectSingleNode("//ERROR/ERRORMESSAGE/text()");
                 throw new Exception (errorMessageNode.Value);
            }

            ShipmentABFResponse abfRespones = new ShipmentABFResponse();
            //Confirmation
            XmlNode confirmationNode = xmlDoc.SelectSingleNode("//CONFIRMATION/text()");
            // Each of these nodes is required; a reply without one throws a
            // NullReferenceException, which Ship turns into a ShipException.
            abfRespones.Confirmation = confirmationNode.Value;
            //Document
            XmlNode documentNode = xmlDoc.SelectSingleNode("//DOCUMENT/text()");
            abfRespones.Document = documentNode.Value;
            //Label Document
            XmlNode labelDocumentNode = xmlDoc.SelectSingleNode("//LABELDOCUMENT/text()");
            abfRespones.LabelDocument = labelDocumentNode.Value;

            //ProNumber
            XmlNode proNumberNode = xmlDoc.SelectSingleNode("//PRONUMBER/text()");
            abfRespones.ProNumber = proNumberNode.Value;

            return abfRespones;
        }

        #region Private Methods

        /// <summary>
        /// Appends the shipment-level query parameters. Every value from outside is escaped with
        /// Uri.EscapeDataString; the fixed codes and config label values are not.
        /// </summary>
        private void PopulateShipmentRequest(ref StringBuilder shipXML, Shipment shipment)
        {
            //Request information
            //Data Level
            StringBuilder sbFedExXML = new StringBuilder(string.Empty);

            // Data level 2, requester type 1 and prepaid terms are fixed for every request.
            sbFedExXML.Append("&DL=2");
            //Test
            if (environment == "Test")
               sbFedExXML.Append("&Test=Y");
            //Requester Type
            sbFedExXML.Append("&RequesterType=1");
            //Pay Terms
            sbFedExXML.Append("&PayTerms=P");//P=Prepaid
            // Requestor Information
            sbFedExXML.Append("&RequesterName=" + Uri.EscapeDataString(shipment.Shipper.Name));
            sbFedExXML.Append("&RequesterPhone=" + Uri.EscapeDataString(shipment.Shipper.Phone));
            sbFedExXML.Append("&RequesterEmail=" + Uri.EscapeDataString(shipment.Shipper.Email));
            //Shipper
            sbFedExXML.Append("&ShipContact=" + Uri.EscapeDataString(shipment.Shipper.Name));
            sbFedExXML.Append("&ShipName=" + Uri.EscapeDataString(shipment.Shipper.Company));
            sbFedExXML.Append("&ShipAddress=" + Uri.EscapeDataString((shipment.Shipper.Address1 + " " + shipment.Shipper.Address2).Trim()));
            sbFedExXML.Append("&ShipCity=" + Uri.EscapeDataString(shipment.Shipper.City));
            sbFedExXML.Append("&ShipState=" + Uri.EscapeDataString(shipment.Shipper.State));
            sbFedExXML.Append("&ShipZip=" + Uri.EscapeDataString(shipment.Shipper.ZipCode));
            sbFedExXML.Append("&ShipCountry=" + Uri.EscapeDataString(shipment.Shipper.Country));
            sbFedExXML.Append("&ShipPhone=" + Uri.EscapeDataString(shipment.Shipper.Phone));
            sbFedExXML.Append("&ShipEmail=" + Uri.EscapeDataString(shipment.Shipper.Email));
            //Consignee
            sbFedExXML.Append("&ConsContact=" + Uri.EscapeDataString(shipment.Recipient.Name));
            sbFedExXML.Append("&ConsName=" + Uri.EscapeDataString(shipment.Recipient.Company));
            sbFedExXML.Append("&ConsAddress=" + Uri.EscapeDataString((shipment.Recipient.Address1 + " " + shipment.Recipient.Address2).Trim()));
            sbFedExXML.Append("&ConsCity=" + Uri.EscapeDataString(shipment.Recipient.City));
            sbFedExXML.Append("&ConsState=" + Uri.EscapeDataString(shipment.Recipient.State));
            sbFedExXML.Append("&ConsZip=" + Uri.EscapeDataString(shipment.Recipient.ZipCode));
            // The ShippingCountry config maps the recipient country to a carrier code; an empty
            // mapping falls back to the raw country, and an empty country to "US".
            string internationalCountry = Configuration.GetConfigValue<string>(this, "ShippingCountry", shipment.Recipient.Country);
            if (internationalCountry == string.Empty)
            {
                internationalCountry = (shipment.Recipient.Country != string.Empty) ? shipment.Recipient.Country : "US";
            }
            sbFedExXML.Append("&ConsCountry=" + Uri.EscapeDataString(internationalCountry));
            sbFedExXML.Append("&ConsPhone=" + Uri.EscapeDataString(shipment.Recipient.Phone));
            sbFedExXML.Append("&ConsEmail=" + Uri.EscapeDataString(shipment.Recipient.Email));
            //Ship Date
            sbFedExXML.Append("&ShipDate=" + Uri.EscapeDataString(DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)));
            //Pro Number Auto-assign
            sbFedExXML.Append("&ProAutoAssign=Y");
            //Optionals     
            if (shipment.Order.QuoteID != string.Empty)
            {
                sbFedExXML.Append("&QuoteID=" + Uri.EscapeDataString(shipment.Order.QuoteID));
            }
            if (shipment.Order.SpecialInstructions != string.Empty)
            {
                sbFedExXML.Append("&Instructions=" + Uri.EscapeDataString(shipment.Order.SpecialInstructions));
            }
            // Sends only the current hour, for example 14:37 becomes "14:00".
            sbFedExXML.Append("&AT=" + Uri.EscapeDataString(DateTime.Now.ToString("HH") + ":00"));

            //Reference Numbers
            for (int refNumberIdx = 0; refNumberIdx < 3; refNumberIdx++)
            {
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

                switch (refNumber)
                {
                    case "InvoiceNumber":
                        sbFedExXML.Append("&Bol=" + Uri.EscapeDataString(shipment.TransactionId));
                        break;
                    case "PONumber":
                        sbFedExXML.Append("&PO1=" + Uri.EscapeDataString(shipment.Order.PurchaseOrderNumber));
                        break;
                    case "CustomerReferenceNumber":
                        sbFedExXML.Append("&CRN1=" + Uri.EscapeDataString(shipment.Order.CustomerReferenceNumber));
                        break;
                    case "CustomerClass":
                        sbFedExXML.Append("&CRN2=" + Uri.EscapeDataString(shipment.Order.CustomerClass));
                        break;
                }
            }

            //Accessorials
            if (shipment.Order.LiftgateDelivery)
                sbFedExXML.Append("&Acc_GRD_DEL=Y");
            if (shipment.Order.InsideDelivery)
                sbFedExXML.Append("&Acc_IDEL=Y");
            if (IsResidentialDelivery(shipment.Order.DeliveryPoint))
                sbFedExXML.Append("&Acc_RDEL=Y");
            if (shipment.Order.ArrivalNotification)
                sbFedExXML.Append("&Acc_ARR=Y");
            // Any consignee country other than exactly "US" adds the bond accessorial, "USA"
            // included.
            if (internationalCountry != "US")
                sbFedExXML.Append("&Acc_BOND=Y");
            //Label Format
            sbFedExXML.Append("&FileFormat=A");

            // Label format and count are required config; the request is refused before anything
            // is sent if either is missing.
            string labelFormat = Configuration.GetConfigValue<string>(this, "LabelFormat");
            if (string.IsNullOrEmpty(labelFormat))
            {
                throw new ShipException("Label Format not configured");
            }
            sbFedExXML.Append(string.Format("&LabelFormat={0}", labelFormat));

            string labelNum = Configuration.GetConfigValue<string>(this, "LabelNum");
            if (string.IsNullOrEmpty(labelNum))
            {
                throw new ShipException("Label Number not configured");
            }
            sbFedExXML.Append(string.Format("&LabelNum={0}", labelNum));

            shipXML.Append(sbFedExXML);
        }

        /// <summary>
        /// Each package is one pallet numbered from 1, with its cartons as the pieces, for example
        /// package index 0 gives HN1=1&amp;HT1=PLT&amp;PN1=...
        /// </summary>
        private void PopulatePackageDetail(ref StringBuilder shipXML, Package[] packages)
        {
            StringBuilder sbFedExXML = new StringBuilder(string.Empty);

            for (int i = 0; i < packages.Length; i++)
            {
                int packageNum = i + 1;
                // Handling Count
                sbFedExXML.Append(string.Format("&HN{0}=1", packageNum ));
                // Handling Type
                sbFedExXML.Append(string.Format("&HT{0}=PLT", packageNum));
                // Piece Count
                sbFedExXML.Append(string.Format("&PN{0}={1}", packageNum, packages[i].Cartons));
                // Piece Type
                sbFedExXML.Append(string.Format("&PT{0}=CTN", packageNum));
                // Weight
                sbFedExXML.Append(string.Format(CultureInfo.InvariantCulture, "&WT{0}={1}", packageNum, packages[i].Weight));
                // Rate Class
                sbFedExXML.Append(string.Format("&CL{0}={1}", packageNum, packages[i].Class));
                // Cubic Feet
                sbFedExXML.Append(string.Format("&CB{0}={1}", packageNum, packages[i].Cube));
                // Description must not be null; empty descriptions are left out. Weight, class and
                // cube are sent unescaped.
                if (packages[i].Description.Length > 0)
                    sbFedExXML.Append(string.Format("&Desc{0}={1}", packageNum, Uri.EscapeDataString(packages[i].Description)));
            }

            shipXML.Append(sbFedExXML);
        }
        #endregion
    }
}
