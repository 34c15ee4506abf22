/*
 * A person's name, company, contact and postal address, used for a Shipment's sender and
 * recipient; every field starts as string.Empty, never null.
 */
namespace Zenrovik.BusinessObjects.Shippers.Common
{
    public class ShipPerson
    {
        public string Name = string.Empty;
        public string Company = string.Empty;
        public string Email = string.Empty;
        public string Phone = string.Empty;
        public string Address1 = string.Empty;
        public string Address2 = string.Empty;
        public string City = string.Empty;
        public string State = string.Empty;
        public string ZipCode = string.Empty;
        public string Country = string.Empty;
    }
}
