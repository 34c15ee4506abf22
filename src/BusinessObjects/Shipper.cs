/*
 * Abstract base of a carrier. Subclasses supply the name, weight limits, shipping methods and the
 * Ship call. The settings properties here each read one Configuration row whose Shipper is Name,
 * and they do so on every access.
 */
using System;
using System.Collections.Generic;

namespace Zenrovik.BusinessObjects
{
    /// <summary>
    /// Base of every carrier. Its settings are the Configuration rows whose Shipper is the
    /// carrier's Name.
    /// </summary>
    public abstract class Shipper
    {
        public abstract string Name { get; }
        public abstract string Caption { get; }
        public abstract string ShipPrompt { get; }
        public abstract int MaxWeightResidential { get; }
        public abstract int MaxWeightBusiness { get; }

        public abstract Dictionary<string, string> GetShippingMethods();
        public abstract object GetDefaultShipMethod(string shipMethodAttribute);
        public abstract ShippedShipmentInfo Ship(Shipment shipment);

        /// <summary>
        /// Subclasses that can void override this; any other carrier throws NotSupportedException
        /// naming the carrier.
        /// </summary>
        public virtual string Void(string reference, string trackingNumber)
        {
            throw new NotSupportedException(Name + " shipments cannot be voided");
        }

        public T GetConfigValue<T>(string key)
        {
            return Configuration.GetConfigValue<T>(this, key);
        }

        /// <summary>
        /// Nothing is cached: each get queries the database, and a missing setting reads as false
        /// for a bool or string.Empty for a string.
        /// </summary>
        public bool AutoShip { get { return GetConfigValue<bool>("AutoShip"); } }
        public string ReferenceNumber1 { get { return GetConfigValue<string>("ReferenceNumber1"); } }
        public string ReferenceNumber2 { get { return GetConfigValue<string>("ReferenceNumber2"); } }
        public string ReferenceNumber3 { get { return GetConfigValue<string>("ReferenceNumber3"); } }
        public bool AutoLPBreakdownByItem { get { return GetConfigValue<bool>("AutoLPBreakdownByItem"); } }
        public bool LpBreakdown { get { return GetConfigValue<bool>("LpBreakdown"); } }
        public bool RequireBoxSize { get { return GetConfigValue<bool>("RequireBoxSize"); } }
        /// <summary>
        /// This property reads the key "Debug", not "IsDebug".
        /// </summary>
        public bool IsDebug { get { return GetConfigValue<bool>("Debug"); } }
        public string LogDirectory { get { return GetConfigValue<string>("LogDirectory"); } }

        public bool IsResidentialDelivery(string deliveryPoint)
        {
            // Only "Residential" in any letter case counts; null and any other text give false.
            return string.Equals(deliveryPoint, "Residential", StringComparison.OrdinalIgnoreCase);
        }
    }
}
