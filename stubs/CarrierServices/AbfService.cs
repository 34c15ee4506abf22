// ABF part of the carriers' stand-in: books a shipment sent as a GET query and serves its BOL and
// label documents.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Text;

namespace CarrierServices
{
    public class AbfService
    {
        private int lastProNumber = 100000000;
        private readonly Dictionary<string, int> handlingUnits = new Dictionary<string, int>();

        public void Handle(HttpListenerContext context, string prefix)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path.StartsWith("/abf/documents/"))
            {
                // /abf/documents/<pro number>/<bol|label>.pdf
                string[] parts = path.Substring("/abf/documents/".Length).Split('/');
                int units;
                lock (handlingUnits)
                    if (!handlingUnits.TryGetValue(parts[0], out units))
                    {
                        CarrierServer.Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("unknown PRO number"));
                        return;
                    }
                string title = parts[1] == "bol.pdf" ? "Bill of lading" : "Shipping label";
                CarrierServer.Reply(context, 200, "application/pdf",
                    Pdf.Document(title, "PRO number " + parts[0], "Handling units " + units));
                return;
            }

            var query = context.Request.QueryString;
            string error = null;
            // This stub checks only the ID and the consignee zip code, and it counts PRO numbers
            // up in memory from a fixed start, whereas ABF's own service checks the shipment
            // fields and assigns real PRO numbers.
            if (string.IsNullOrEmpty(query["ID"]))
                error = "The ID is missing.";
            else if (string.IsNullOrEmpty(query["ConsZip"]))
                error = "Consignee zip code is missing for Consignee " + query["ConsName"] + ": ";
            string reply;
            if (error != null)
                reply = "<ERRORS><ERROR><ERRORCODE>1</ERRORCODE><ERRORMESSAGE>" + SecurityElement.Escape(error) +
                        "</ERRORMESSAGE></ERROR></ERRORS>";
            else
            {
                int units = 0;
                while (query["HN" + (units + 1)] != null)
                    units++;
                string pro;
                lock (handlingUnits)
                {
                    pro = (++lastProNumber).ToString();
                    handlingUnits[pro] = units;
                }
                string documents = prefix + "abf/documents/" + pro + "/";
                reply = "<PRONUMBER>" + pro + "</PRONUMBER><CONFIRMATION>C" + pro + "</CONFIRMATION><DOCUMENT>" +
                        documents + "bol.pdf</DOCUMENT><LABELDOCUMENT>" + documents + "label.pdf</LABELDOCUMENT>";
            }
            CarrierServer.Reply(context, 200, "text/xml", Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\"?><ABF><NUMERRORS>" + (error == null ? 0 : 1) + "</NUMERRORS>" + reply + "</ABF>"));
        }
    }
}
