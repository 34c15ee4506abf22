namespace Zenrovik.BusinessObjects
{
    /// <summary>
    /// What a stored shipping image is, as the ShippingLabel table records it.
    /// </summary>
    public enum ContentType
    {
        Label = 1,
        BOL = 2,
    }
}
