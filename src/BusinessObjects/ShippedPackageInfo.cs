/*
 * Result of shipping one package: tracking, delivery date, weight, cost, images.
 */
using System;

namespace Zenrovik.BusinessObjects
{
    public class ShippedPackageInfo
    {
        public string TrackingNumber = string.Empty;
        public DateTime DeliveryDate;
        public float Weight;
        public float Cost;
        public byte[] Label;
        public byte[] imageBOL;
    }
}
