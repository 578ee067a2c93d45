// Small working replacement for the Boomlagoon JSON library (Boomlagoon.JSON): objects, arrays and
// values; Parse hands on to System.Text.Json and gives null for empty or malformed text, ToString
// writes compact JSON.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONValue
    {
        private readonly object value;

        internal JSONValue(object value)
        {
            this.value = value;
        }

        public string Str { get { return value as string; } }
        public JsonObject Obj { get { return value as JsonObject; } }
        public JSONArray Array { get { return value as JSONArray; } }
        public double Number { get { return value is long ? (long)value : value is double ? (double)value : 0; } }
        public bool Boolean { get { return value is bool && (bool)value; } }

        public static implicit operator JSONValue(string value) { return new JSONValue(value); }
        public static implicit operator JSONValue(long value) { return new JSONValue(value); }
        public static implicit operator JSONValue(double value) { return new JSONValue(value); }
        public static implicit operator JSONValue(bool value) { return new JSONValue(value); }
        public static implicit operator JSONValue(JsonObject value) { return new JSONValue(value); }
        public static implicit operator JSONValue(JSONArray value) { return new JSONValue(value); }

        internal static JSONValue From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject()) obj.Add(p.Name, From(p.Value));
                    return obj;
                case JsonValueKind.Array:
                    var array = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray()) array.Add(From(item));
                    return array;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    // Integers that fit a long stay long here, while Boomlagoon holds every number
                    // as a double; Number still hands them out as a double.
                    return e.TryGetInt64(out l) ? l : e.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return e.GetBoolean();
                default:
                    return new JSONValue(null);
            }
        }

        internal static JsonElement? Read(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(text)) return doc.RootElement.Clone();
            }
            catch (JsonException)
            {
                return null;
            }
        }

        internal void Write(StringBuilder sb)
        {
            if (value == null) sb.Append("null");
            else if (value is string) WriteString(sb, (string)value);
            else if (value is bool) sb.Append((bool)value ? "true" : "false");
            else if (value is long) sb.Append(((long)value).ToString(CultureInfo.InvariantCulture));
            else if (value is double) sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture));
            else sb.Append(value);
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append("\\n");
                else if (c == '\r') sb.Append("\\r");
                else if (c == '\t') sb.Append("\\t");
                else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            sb.Append('"');
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }
    }

    public class JSONArray : IEnumerable<JSONValue>
    {
        private readonly List<JSONValue> values = new List<JSONValue>();

        public void Add(JSONValue value)
        {
            values.Add(value);
        }

        /// <summary>Null for empty or malformed text, or text that is not an array.</summary>
        public static JSONArray Parse(string text)
        {
            JsonElement? e = JSONValue.Read(text);
            return e.HasValue && e.Value.ValueKind == JsonValueKind.Array ? JSONValue.From(e.Value).Array : null;
        }

        public IEnumerator<JSONValue> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            var sb = new StringBuilder("[");
            for (int i = 0; i < values.Count; i++)
            {
                if (i > 0) sb.Append(',');
                values[i].Write(sb);
            }
            return sb.Append(']').ToString();
        }
    }

    public class JsonObject : IEnumerable<KeyValuePair<string, JSONValue>>
    {
        private readonly List<KeyValuePair<string, JSONValue>> pairs = new List<KeyValuePair<string, JSONValue>>();

        /// <summary>Null for empty or malformed text, or text that is not an object.</summary>
        public static JsonObject Parse(string text)
        {
            JsonElement? e = JSONValue.Read(text);
            return e.HasValue && e.Value.ValueKind == JsonValueKind.Object ? JSONValue.From(e.Value).Obj : null;
        }

        /// <summary>A key added again replaces its value.</summary>
        public void Add(string key, JSONValue value)
        {
            int i = pairs.FindIndex(p => p.Key == key);
            var pair = new KeyValuePair<string, JSONValue>(key, value);
            if (i >= 0) pairs[i] = pair;
            else pairs.Add(pair);
        }

        public JSONValue GetValue(string key)
        {
            int i = pairs.FindIndex(p => p.Key == key);
            return i >= 0 ? pairs[i].Value : null;
        }

        public string GetString(string key)
        {
            JSONValue v = GetValue(key);
            return v == null ? null : v.Str;
        }

        public long GetLong(string key)
        {
            JSONValue v = GetValue(key);
            return v == null ? 0 : (long)v.Number;
        }

        public JsonObject GetObject(string key)
        {
            JSONValue v = GetValue(key);
            return v == null ? null : v.Obj;
        }

        public JSONArray GetArray(string key)
        {
            JSONValue v = GetValue(key);
            return v == null ? null : v.Array;
        }

        public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
        {
            return pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            var sb = new StringBuilder("{");
            for (int i = 0; i < pairs.Count; i++)
            {
                if (i > 0) sb.Append(',');
                JSONValue.WriteString(sb, pairs[i].Key);
                sb.Append(':');
                (pairs[i].Value ?? new JSONValue(null)).Write(sb);
            }
            return sb.Append('}').ToString();
        }
    }
}
