// UPS part of the stand-in: answers the XML (XPCI 1.0001) actions ShipConfirm, ShipAccept, Track and
// Void posted to /ups/<action> (an AccessRequest document followed by the request document), computing
// every answer from the request. Accepted shipments are remembered per instance.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace CarrierServices
{
    /// <summary>
    /// Unlike the UPS service, charges come from the fixed table in Rate and delivery dates from
    /// its transit days. Shipments are known only to this instance, so Track and Void fail for any
    /// identification number it did not accept itself.
    /// </summary>
    public class UpsService
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly Dictionary<string, DateTime> accepted = new Dictionary<string, DateTime>();
        private int sequence;

        public void Handle(HttpListenerContext context, string action, string body)
        {
            string root = action == "ShipConfirm" ? "ShipmentConfirmResponse" : action == "ShipAccept" ? "ShipmentAcceptResponse"
                : action == "Track" ? "TrackResponse" : action == "Void" ? "VoidShipmentResponse" : null;
            if (root == null)
            {
                CarrierServer.Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("unknown UPS action"));
                return;
            }
            XElement reply;
            lock (accepted)
            {
                try { reply = Answer(root, action, body); }
                catch (Exception ex) { reply = Error(root, ex.Message, null); }
            }
            CarrierServer.Reply(context, 200, "text/xml",
                Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?>" + reply.ToString(SaveOptions.DisableFormatting)));
        }

        private XElement Answer(string root, string action, string body)
        {
            int end = body.IndexOf("</AccessRequest>", StringComparison.Ordinal);
            XmlNode access = end < 0 ? null : Load(body.Substring(0, end += 16));
            if (V(access, "AccessLicenseNumber") == "")
                return Error(root, "Invalid Access License number", null);
            if (V(access, "UserId") == "" || V(access, "Password") == "")
                return Error(root, "Invalid Authentication Information.", null);
            XmlNode request = Load(body.Substring(end)), shipment;
            string id;
            int seq;
            switch (action)
            {
                case "ShipConfirm":
                    shipment = request.SelectSingleNode("Shipment");
                    if (V(shipment, "ShipTo/Address/PostalCode") == "")
                        return Error(root, "Missing or invalid ship to postal code", "ShipTo/Address/PostalCode");
                    seq = sequence + 1;
                    sequence += Math.Max(1, shipment.SelectNodes("Package").Count);
                    // Unlike UPS's opaque digest, this one is the base64 of the first package
                    // sequence and the shipment XML, which ShipAccept decodes to rebuild the
                    // shipment. This confirm reply also leaves out the charges, billing weight and
                    // identification number that UPS returns here.
                    return Ok(root, new XElement("ShipmentDigest", Convert.ToBase64String(Encoding.UTF8.GetBytes(seq + " " + shipment.OuterXml))));
                case "ShipAccept":
                    string digest = Encoding.UTF8.GetString(Convert.FromBase64String(V(request, "ShipmentDigest")));
                    int space = digest.IndexOf(' ');
                    seq = int.Parse(digest.Substring(0, Math.Max(0, space)), Inv);
                    shipment = Load(digest.Substring(space + 1));
                    id = Tracking(shipment, seq);
                    string service = V(shipment, "Service/Code");
                    // Mail Innovations shipments are tracked by the postal service, not by Track.
                    accepted[id] = service.StartsWith("M") ? DateTime.MinValue : DateTime.Today.AddDays(Rate(service)[0]);
                    return Ok(root, new XElement("ShipmentResults", Charges(shipment), new XElement("ShipmentIdentificationNumber", id),
                        shipment.SelectNodes("Package").Cast<XmlNode>().Select((p, i) => Package(Tracking(shipment, seq + i),
                            service.StartsWith("M") ? Pic(seq + i) : null))));
                case "Track":
                    id = V(request, "ShipmentIdentificationNumber");
                    DateTime date;
                    if (!accepted.TryGetValue(id, out date) || date == DateTime.MinValue)
                        return Error(root, "No tracking information available for " + id, null);
                    // Track answers only with a scheduled delivery date, which is the accept day
                    // plus the service's transit days, and none of the other tracking detail.
                    return Ok(root, new XElement("Shipment",
                        new XElement("ScheduledDeliveryDate", date.ToString("yyyyMMdd", Inv))));
                default:
                    id = V(request, "ShipmentIdentificationNumber");
                    if (!accepted.Remove(id))
                        return Error(root, "No shipment found to void for " + id, "ShipmentIdentificationNumber");
                    return Ok(root, new XElement("Status", new XElement("StatusCode", new XElement("Code", 1))));
            }
        }

        private static XmlNode Load(string xml)
        {
            XmlDocument document = new XmlDocument { XmlResolver = null };
            document.LoadXml(xml.Trim());
            return document.DocumentElement;
        }

        private static string V(XmlNode node, string path)
        {
            XmlNode found = node == null ? null : node.SelectSingleNode(path);
            return found == null ? "" : found.InnerText.Trim();
        }

        private static XElement Ok(string root, params object[] content)
        {
            return new XElement(root, new XElement("Response", new XElement("ResponseStatusCode", 1)), content);
        }

        private static XElement Error(string root, string description, string location)
        {
            return new XElement(root, new XElement("Response", new XElement("ResponseStatusCode", 0),
                new XElement("Error", new XElement("ErrorDescription", description),
                    location == null ? null : new XElement("ErrorLocation", new XElement("ErrorLocationElementName", location)))));
        }

        // transit days, charge per package, charge per billed pound
        private static double[] Rate(string service)
        {
            switch (service)
            {
                case "01": return new[] { 1, 25, 3.5 };
                case "02": return new[] { 2, 15, 2.0 };
                case "03": return new[] { 5, 8, 0.75 };
                case "12": return new[] { 3, 12, 1.5 };
                case "13": return new[] { 1, 22, 3.0 };
                case "14": return new[] { 1, 40, 4.0 };
                default: return service.StartsWith("M") ? new[] { 5, 3, 0.5 } : new[] { 5, 10, 1.0 };
            }
        }

        private static object[] Charges(XmlNode shipment)
        {
            string service = V(shipment, "Service/Code");
            double pounds = 0, weight;
            int count = 0;
            foreach (XmlNode package in shipment.SelectNodes("Package"))
            {
                if (!double.TryParse(V(package, "PackageWeight/Weight"), NumberStyles.Float, Inv, out weight))
                    throw new FormatException("Missing or invalid package weight");
                pounds += service.StartsWith("M") ? weight / 16 : weight;
                count++;
            }
            double billed = Math.Ceiling(pounds);
            double[] rate = Rate(service);
            string total = (count * rate[1] + billed * rate[2]).ToString("F2", Inv);
            return new object[]
            {
                new XElement("ShipmentCharges", new XElement("TotalCharges", new XElement("CurrencyCode", "USD"), new XElement("MonetaryValue", total))),
                new XElement("BillingWeight", new XElement("Weight", billed.ToString("0.0", Inv)))
            };
        }

        // 1Z + shipper number (6) + service code (2) + sequence (7) + UPS check digit
        private static string Tracking(XmlNode shipment, int seq)
        {
            string s = Code(V(shipment, "Shipper/ShipperNumber"), 6) + Code(V(shipment, "Service/Code"), 2) + seq.ToString("D7", Inv);
            int sum = 0;
            for (int i = 0; i < s.Length; i++)
                sum += (char.IsDigit(s[i]) ? s[i] - '0' : (s[i] - 'A' + 2) % 10) * (i % 2 + 1);
            return "1Z" + s + (10 - sum % 10) % 10;
        }

        private static string Code(string value, int length)
        {
            return new string((value.ToUpperInvariant() + "000000").Where(c => c >= 'A' && c <= 'Z' || char.IsDigit(c)).Take(length).ToArray());
        }

        // USPS PIC: 92748 + sequence (16) + mod 10 check digit (weights 3 and 1 from the right)
        private static string Pic(int seq)
        {
            string s = "92748" + seq.ToString("D16", Inv);
            int sum = 0;
            for (int i = 0; i < s.Length; i++)
                sum += (s[s.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
            return s + (10 - sum % 10) % 10;
        }

        private static XElement Package(string trackingNumber, string pic)
        {
            string label;
            // Each label is a 240 by 120 GIF showing only the word UPS and the tracking number,
            // not a printable carrier label.
            using (Bitmap bitmap = new Bitmap(240, 120))
            using (Font font = new Font(FontFamily.GenericSansSerif, 11))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    graphics.DrawRectangle(Pens.Black, 2, 2, 235, 115);
                    graphics.DrawString("UPS", font, Brushes.Black, 10, 12);
                    graphics.DrawString(trackingNumber, font, Brushes.Black, 10, 60);
                }
                bitmap.Save(stream, ImageFormat.Gif);
                label = Convert.ToBase64String(stream.ToArray());
            }
            return new XElement("PackageResults", new XElement("TrackingNumber", trackingNumber),
                new XElement("LabelImage", new XElement("GraphicImage", label)),
                pic == null ? null : new XElement("USPSPICNumber", pic));
        }
    }
}
