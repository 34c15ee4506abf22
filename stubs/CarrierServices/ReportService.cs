// Report server part of the carriers' stand-in: a plain renderer that answers a report request
// with a small document naming the report and the license plate.
using System.Net;

namespace CarrierServices
{
    public class ReportService
    {
        public void Handle(HttpListenerContext context)
        {
            // The query is "?/<report path>&rs:Command=Render&...&OrderLicensePlateID=<id>".
            string report = context.Request.Url.Query.TrimStart('?').Split('&')[0];
            CarrierServer.Reply(context, 200, "application/pdf", Pdf.Document(
                "Report " + WebUtility.UrlDecode(report),
                "License plate " + context.Request.QueryString["OrderLicensePlateID"]));
        }
    }
}
