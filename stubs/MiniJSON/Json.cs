// Stand-in for MiniJSON, over System.Text.Json: whole numbers come back as long, others as double,
// objects as Dictionary<string, object> and arrays as List<object>.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Unlike MiniJSON, which writes any other object as its ToString() string,
        /// System.Text.Json here writes such objects' public properties.
        /// </summary>
        public static string Serialize(object obj) => JsonSerializer.Serialize(obj);

        public static object Deserialize(string json)
        {
            try
            {
                using JsonDocument doc = JsonDocument.Parse(json);
                return Convert(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Number:
                    return e.TryGetInt64(out long l) ? l : e.GetDouble();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                case JsonValueKind.Array:
                    return e.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.Object:
                    return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
                default:
                    return null;
            }
        }
    }
}
