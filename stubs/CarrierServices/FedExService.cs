// FedEx part of the stand-in: answers SOAP 1.1 processShipment of the FedEx Ship Service v13,
// computing every answer from the request.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace CarrierServices
{
    public class FedExService
    {
        private const string V13 = "http://fedex.com/ws/ship/v13";

        // Service -> transit days, base charge, charge per billed pound. Others: 5, 10.00, 1.50.
        private static readonly Dictionary<string, decimal[]> Services = new Dictionary<string, decimal[]>
        {
            { "FIRST_OVERNIGHT", new[] { 1m, 40m, 5m } },
            { "PRIORITY_OVERNIGHT", new[] { 1m, 30m, 4m } },
            { "STANDARD_OVERNIGHT", new[] { 1m, 25m, 3.5m } },
            { "FEDEX_2_DAY_AM", new[] { 2m, 20m, 3m } },
            { "FEDEX_2_DAY", new[] { 2m, 15m, 2.5m } },
            { "FEDEX_EXPRESS_SAVER", new[] { 3m, 12m, 2m } },
            { "FEDEX_GROUND", new[] { 5m, 8m, 1m } },
            { "GROUND_HOME_DELIVERY", new[] { 5m, 9m, 1m } },
            { "INTERNATIONAL_FIRST", new[] { 3m, 60m, 8m } },
            { "INTERNATIONAL_PRIORITY", new[] { 4m, 45m, 6m } },
            { "INTERNATIONAL_ECONOMY", new[] { 7m, 35m, 5m } },
        };

        private long lastTrackingNumber = 794600000000;

        public void Handle(HttpListenerContext context, string body)
        {
            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("v", V13);
            doc.LoadXml(body);
            XmlNode request = doc.SelectSingleNode("/*/*/v:ProcessShipmentRequest", ns);
            Func<string, string> get = path =>
            {
                XmlNode n = request.SelectSingleNode(path.Replace("/", "/v:").Substring(1), ns);
                return n == null ? string.Empty : n.InnerText.Trim();
            };

            string error = null;
            // Here the credential and account fields only need to be non-empty, whereas FedEx
            // checks them against the registered account and rejects unknown ones.
            if (get("/WebAuthenticationDetail/UserCredential/Key") == string.Empty ||
                get("/WebAuthenticationDetail/UserCredential/Password") == string.Empty)
                error = "1000:Authentication Failed: the user credential key and password are required.";
            else if (get("/ClientDetail/AccountNumber") == string.Empty || get("/ClientDetail/MeterNumber") == string.Empty)
                error = "803:Invalid client: the account number and meter number are required.";
            else if (get("/RequestedShipment/Recipient/Address/PostalCode") == string.Empty)
                error = "521:Recipient postal code is required.";
            if (error != null)
            {
                string[] parts = error.Split(new[] { ':' }, 2);
                Send(context, Reply("ERROR", parts[0], parts[1], string.Empty));
                return;
            }

            string service = get("/RequestedShipment/ServiceType");
            decimal[] rate;
            // Commit dates and charges come from the fixed table above rather than from FedEx
            // rating: FEDEX_GROUND with 2.3 lb bills 3 lb at 8 + 1 × 3 = 11.00 USD, committed 5
            // days after the ship date.
            if (!Services.TryGetValue(service, out rate))
                rate = new[] { 5m, 10m, 1.5m };
            string stamp = get("/RequestedShipment/ShipTimestamp");
            DateTime shipDate = stamp.Length >= 10
                ? DateTime.ParseExact(stamp.Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture)
                : DateTime.Today;

            StringBuilder packages = new StringBuilder();
            foreach (XmlNode item in request.SelectNodes("v:RequestedShipment/v:RequestedPackageLineItems", ns))
            {
                XmlNode weightNode = item.SelectSingleNode("v:Weight/v:Value", ns);
                decimal weight = weightNode == null ? 0 : decimal.Parse(weightNode.InnerText, CultureInfo.InvariantCulture);
                decimal billed = Math.Max(1, Math.Ceiling(weight));
                decimal charge = rate[1] + rate[2] * billed;
                // Tracking numbers are counted up from a fixed start for each server instance,
                // unlike the numbers FedEx issues.
                string tracking = Interlocked.Increment(ref lastTrackingNumber).ToString(CultureInfo.InvariantCulture);
                packages.Append("<CompletedPackageDetails><TrackingIds><TrackingNumber>" + tracking + "</TrackingNumber></TrackingIds>"
                    + "<PackageRating><PackageRateDetails><BillingWeight><Units>LB</Units><Value>"
                    + billed.ToString(CultureInfo.InvariantCulture) + "</Value></BillingWeight><NetCharge><Currency>USD"
                    + "</Currency><Amount>" + charge.ToString("0.00", CultureInfo.InvariantCulture) + "</Amount></NetCharge>"
                    + "</PackageRateDetails></PackageRating><Label><Parts><Image>" + Convert.ToBase64String(Label(tracking)) + "</Image></Parts></Label></CompletedPackageDetails>");
            }
            string detail = "<CompletedShipmentDetail><OperationalDetail><CommitDate>"
                + shipDate.AddDays((double)rate[0]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                + "</CommitDate></OperationalDetail>" + packages + "</CompletedShipmentDetail>";
            Send(context, Reply("SUCCESS", "0000", "Success", detail));
        }

        private static string Reply(string severity, string code, string message, string detail)
        {
            return "<ProcessShipmentReply xmlns=\"" + V13 + "\"><HighestSeverity>" + severity + "</HighestSeverity>"
                + "<Notifications><Severity>" + severity + "</Severity><Code>" + code + "</Code>"
                + "<Message>" + message + "</Message></Notifications>" + detail + "</ProcessShipmentReply>";
        }

        private static void Send(HttpListenerContext context, string content)
        {
            CarrierServer.Reply(context, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"
                + "<soap:Body>" + content + "</soap:Body></soap:Envelope>"));
        }

        // A small PNG that shows the tracking number and carries it in a tEXt chunk (Title).
        private static byte[] Label(string tracking)
        {
            // The label is a plain PNG that shows the tracking number, not the layout of a FedEx
            // label.
            byte[] png;
            using (Bitmap bitmap = new Bitmap(400, 120))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    try
                    {
                        using (Font font = new Font(FontFamily.GenericSansSerif, 20))
                            graphics.DrawString("FedEx " + tracking, font, Brushes.Black, 10, 40);
                    }
                    catch (Exception)
                    {
                    }
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    png = stream.ToArray();
                }
            }
            byte[] text = Encoding.ASCII.GetBytes("tEXtTitle\0FedEx " + tracking);
            byte[] chunk = new byte[text.Length + 8];
            Put(chunk, 0, (uint)(text.Length - 4));
            text.CopyTo(chunk, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in text)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            Put(chunk, chunk.Length - 4, ~crc);
            // The signature (8 bytes) and IHDR chunk (25 bytes) come first.
            byte[] result = new byte[png.Length + chunk.Length];
            Array.Copy(png, result, 33);
            chunk.CopyTo(result, 33);
            Array.Copy(png, 33, result, 33 + chunk.Length, png.Length - 33);
            return result;
        }

        private static void Put(byte[] buffer, int offset, uint value)
        {
            for (int i = 0; i < 4; i++)
                buffer[offset + i] = (byte)(value >> (24 - 8 * i));
        }
    }
}
