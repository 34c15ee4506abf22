using System;
using System.Collections.Generic;
using System.Globalization;

namespace Zenrovik.BusinessObjects
{
    /// <summary>
    /// A carrier's settings: the Configuration rows (Shipper, Key, Code, Value). A missing string
    /// is string.Empty, a missing dictionary is empty, other missing types are their default.
    /// </summary>
    public static class Configuration
    {
        public static T GetConfigValue<T>(Shipper shipper, string key)
        {
            return GetConfigByCode<T>(shipper.Name, key, string.Empty);
        }

        public static T GetConfigValue<T>(Shipper shipper, string key, string code)
        {
            return GetConfigByCode<T>(shipper.Name, key, code);
        }

        /// <summary>
        /// Reads the row of the key with that code; a Dictionary&lt;string, string&gt; gives all
        /// coded rows of the key as code -> value.
        /// </summary>
        public static T GetConfigByCode<T>(string shipperName, string key, string code)
        {
            if (typeof(T) == typeof(Dictionary<string, string>))
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                using (var reader = DataAccess.Reader(
                    "SELECT Code, Value FROM Configuration WHERE Shipper = @p0 AND Key = @p1 AND Code <> '' ORDER BY Code",
                    shipperName, key))
                {
                    while (reader.Read())
                        values[reader.InnerReader.GetString(0)] = reader.InnerReader.GetString(1);
                }
                return (T)(object)values;
            }

            string value = (string)DataAccess.Scalar(
                "SELECT Value FROM Configuration WHERE Shipper = @p0 AND Key = @p1 AND Code = @p2",
                shipperName, key, code ?? string.Empty);
            if (typeof(T) == typeof(string))
                return (T)(object)(value ?? string.Empty);
            if (string.IsNullOrEmpty(value))
                return default(T);
            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), value, true);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
