using Newtonsoft.Json;
using System;
using System.Globalization;

namespace TormeLia.Scripting
{
    /// <summary>
    /// Writes doubles for the WASM module in plain decimal notation with the invariant culture:
    /// no exponent, at most ten decimals, and whole numbers without ".0". 0.00001 is written
    /// "0.00001", not "1E-05". Reading is left to the default handling.
    /// </summary>
    public class DoubleJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(double);
        }

        public override bool CanRead
        {
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteRawValue(((double)value).ToString("0.##########", CultureInfo.InvariantCulture));
        }
    }
}
