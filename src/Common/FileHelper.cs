using System.Net;

namespace Zenrovik.Common
{
    public static class FileHelper
    {
        /// <summary>
        /// Downloads the PDF document at the URL and returns its bytes.
        /// </summary>
        public static byte[] DownloadAndConvertPDFToByte(string url)
        {
            using (WebClient client = new WebClient())
                return client.DownloadData(url);
        }
    }
}
