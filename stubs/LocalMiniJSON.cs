// Stand-in for the game's bundled MiniJSON parser (LocalMiniJSON.Json): hands on to
// System.Text.Json and gives its shapes: List<object>, Dictionary<string, object>, long, double,
// string, bool and null.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace LocalMiniJSON
{
    public static class Json
    {
        /// <summary>Parses JSON text; null when the text is null or not JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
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
                case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.Object:
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dic[p.Name] = Convert(p.Value);
                    return dic;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
