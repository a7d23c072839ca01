/*
 * Typed key-value store for ability settings, with separate string, float, int and enum-name
 * dictionaries. Each GetMetadata overload picks its dictionary from the out parameter's type and
 * returns whether the key was found.
 */
using System;
using System.Collections.Generic;
using OBDALIA.DorraVio.Runtime;

namespace OBDALIA.DorraVio.Models
{
    [Serializable]
    public class Metadata
    {
        public Metadata()
        {
            Strings = new Dictionary<string, string>();
            Floats = new Dictionary<string, float>();
            Ints = new Dictionary<string, int>();
            Enums = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Strings { get; set; }
        public Dictionary<string, float> Floats { get; set; }
        public Dictionary<string, int> Ints { get; set; }
        public Dictionary<string, string> Enums { get; set; }

        public bool GetMetadata(string key, out int val)
        {
            return TryGetValue<int>(Ints, key, out val);
        }

        public bool GetMetadata(string key, out string val)
        {
            return TryGetValue<string>(Strings, key, out val);
        }

        public bool GetMetadata(string key, out float val)
        {
            return TryGetValue<float>(Floats, key, out val);
        }

        /// <summary>
        /// Enum values are stored as names in Enums and parsed ignoring case; T must be an enum, or
        /// an ArgumentException is thrown.
        /// </summary>
        public bool GetMetadata<T>(string key, out T val) where T : struct
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("Generic T must be of type Enum", "val");
            }

            bool success = false;
            val = default(T);
            string enumValue = null;
            if (TryGetValue<string>(Enums, key, out enumValue))
            {
                try
                {
                    val = (T)Enum.Parse(typeof(T), enumValue, true);
                    success = true;
                }
                catch { }
            }
            // On any failure val becomes the first entry of Enum.GetValues, which orders by value,
            // rather than default(T). False is still returned, so callers must check the result
            // before trusting val.
            if (!success)
            {
                var allValues = (T[])Enum.GetValues(typeof(T));

                if (allValues.Length > 0)
                {
                    val = allValues[0]; // default the first one
                }
            }
            return success;
        }

        private bool TryGetValue<T>(Dictionary<string, T> hash, string key, out T val)
        {
            val = default(T);
            return hash.TryGetValue(key, out val);
        }
    }
}
