namespace Zenrovik.WithoutWire.Warehouse.Library.Structures
{
    /// <summary>
    /// A license plate of an order container, with its bin and the bin's total quantity.
    /// </summary>
    public class BatchPickingContainerLicensePlateInfo
    {
        public int OrderLicensePlateID;
        public int OrderContainerID;
        public int BinID;
        public string BinNumber;
        public decimal TotalQuantity;
    }
}
