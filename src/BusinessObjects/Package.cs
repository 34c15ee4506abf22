/*
 * One package of a Shipment, linked by id to its license plate and container, with its items,
 * weight, insured value and size. Dimensions, class and cube are strings, empty until set.
 */
using System.Collections.Generic;

namespace Zenrovik.BusinessObjects
{
    public class Package
    {
        public string LPNumber = string.Empty;
        public int OrderLicensePlateID;
        public int OrderContainerID;
        public List<LPDetailsInfo> LPDetailsInfos = new List<LPDetailsInfo>();
        public float Weight;
        public float InsuredValue;
        public string ItemText = string.Empty;
        public string Height = string.Empty;
        public string Width = string.Empty;
        public string Length = string.Empty;
        public string Unit = string.Empty;
        public int Cartons;
        public string Class = string.Empty;
        public string Cube = string.Empty;
        public string Description = string.Empty;
    }
}
