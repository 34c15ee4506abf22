namespace Zenrovik.BusinessObjects
{
    public static class Shipping
    {
        /// <summary>
        /// The name of the carrier whose ShippingMethod setting has the shipping method as its
        /// code, or string.Empty.
        /// </summary>
        public static string GetDefaultShipperEntity(string shippingMethod)
        {
            return (string)DataAccess.Scalar(
                "SELECT Shipper FROM Configuration WHERE Key = 'ShippingMethod' AND Code = @p0 ORDER BY Shipper LIMIT 1",
                shippingMethod) ?? string.Empty;
        }
    }
}
