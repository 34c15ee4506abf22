namespace Zenrovik.BusinessObjects
{
    /// <summary>
    /// One item of a license plate: its quantity and the item's data.
    /// </summary>
    public class LPDetailsInfo
    {
        public string ItemGenericDescription;
        public decimal GrossWeight;
        public decimal Quantity;
        public decimal StandardCost;
        public string CountryOfMFG;
        public string HarmonizedCode;
    }
}
