namespace Zenrovik.WithoutWire.Common.Shippers.Actual_Shippers.ABF
{
    /// <summary>
    /// What ABF's reply to a shipment gives: the PRO number, the confirmation and the URLs of
    /// the BOL and label documents.
    /// </summary>
    public class ShipmentABFResponse
    {
        public string ProNumber;
        public string Confirmation;
        public string Document;
        public string LabelDocument;
    }
}
