using System.IO;
using System.Net;
using Zenrovik.BusinessObjects;

namespace Zenrovik.WithoutWire.Warehouse.Library
{
    public class Print
    {
        /// <summary>
        /// Has the report server render the shipping label report of the license plate and sends
        /// the document, once per copy, to the printer's device.
        /// </summary>
        public void PrintShippingLabel(int licensePlateID, int printerID, string domainUserName, string domainName,
            string domainPassword, string reportServerLocation, int numOfCopies)
        {
            byte[] document;
            using (WebClient client = new WebClient())
            {
                client.Credentials = new NetworkCredential(domainUserName, domainPassword, domainName);
                document = client.DownloadData(reportServerLocation +
                    "?/ShippingLabel&rs:Command=Render&rs:Format=PDF&OrderLicensePlateID=" + licensePlateID);
            }

            string devicePath = (string)DataAccess.Scalar("SELECT DevicePath FROM Printer WHERE PrinterID = @p0", printerID);
            using (FileStream device = new FileStream(devicePath, FileMode.Append, FileAccess.Write))
            {
                for (int copy = 0; copy < numOfCopies; copy++)
                    device.Write(document, 0, document.Length);
            }
        }
    }
}
