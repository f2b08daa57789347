// Stands in for SimpleJSON (JSON, JSONNode, JSONArray, JSONObject): nodes over Newtonsoft.Json's JToken (stand-in; see README).
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    /// <summary>Entry point: JSON.Parse(text).</summary>
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }

    /// <summary>
    /// A JSON value. A missing key or index gives a "missing" node that compares equal to null,
    /// has Count 0 and an empty Value, as SimpleJSON's lazy nodes do.
    /// </summary>
    public class JSONNode
    {
        internal JToken Token;

        public JSONNode() { }

        internal JSONNode(JToken token) { Token = token; }

        /// <summary>Parses JSON text; empty text gives null, malformed text throws.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return null;
            }
            // Numbers are parsed as decimals, so their text keeps the digits as written. For
            // example, 1.50 reads back as "1.50" and 1e2 as "100". SimpleJSON stores numbers as
            // doubles, which would give "1.5".
            var settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal };
            return Wrap(JsonConvert.DeserializeObject<JToken>(aJSON, settings));
        }

        internal static JSONNode Wrap(JToken token)
        {
            if (token == null) return new JSONNode();
            if (token is JArray) return new JSONArray(token);
            if (token is JObject) return new JSONObject(token);
            return new JSONNode(token);
        }

        bool IsMissing { get { return Token == null; } }

        public virtual JSONNode this[string aKey]
        {
            get
            {
                JObject obj = Token as JObject;
                JToken value;
                return obj != null && obj.TryGetValue(aKey, out value) ? Wrap(value) : new JSONNode();
            }
        }

        public virtual JSONNode this[int aIndex]
        {
            get
            {
                JArray array = Token as JArray;
                if (array != null && aIndex >= 0 && aIndex < array.Count) return Wrap(array[aIndex]);
                JObject obj = Token as JObject;
                if (obj != null && aIndex >= 0 && aIndex < obj.Count)
                {
                    int i = 0;
                    foreach (var p in obj.Properties()) { if (i++ == aIndex) return Wrap(p.Value); }
                }
                return new JSONNode();
            }
        }

        /// <summary>The text of a string, number or bool; "null" for JSON null; "" for containers and missing nodes.</summary>
        public virtual string Value
        {
            get
            {
                JValue v = Token as JValue;
                if (v == null) return string.Empty;
                if (v.Type == JTokenType.Null) return "null";
                if (v.Type == JTokenType.Boolean) return (bool)v.Value ? "true" : "false";
                return Convert.ToString(v.Value, CultureInfo.InvariantCulture);
            }
        }

        public virtual int Count
        {
            get
            {
                if (Token is JArray) return ((JArray)Token).Count;
                if (Token is JObject) return ((JObject)Token).Count;
                return 0;
            }
        }

        public virtual double AsDouble
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
            }
        }

        public virtual int AsInt { get { return (int)AsDouble; } }

        public JSONArray AsArray { get { return this as JSONArray; } }

        public JSONObject AsObject { get { return this as JSONObject; } }

        public override string ToString()
        {
            return Token == null ? string.Empty : Token.ToString(Formatting.None);
        }

        public static implicit operator string(JSONNode d)
        {
            // Only a C# null gives null here. A missing node gives "" and a JSON null gives
            // "null". SimpleJSON tests with its own == instead, so both of those would convert to
            // null there.
            return (object)d == null ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool aNull = (object)a == null || a.IsMissing || a.Token.Type == JTokenType.Null;
            if (b == null) return aNull;
            JSONNode other = b as JSONNode;
            if (other != null)
            {
                bool bNull = other.IsMissing || other.Token.Type == JTokenType.Null;
                if (aNull || bNull) return aNull && bNull;
                // Two separate nodes with the same content compare equal here. SimpleJSON's Equals
                // compares non-null nodes by reference only.
                return JToken.DeepEquals(a.Token, other.Token);
            }
            return false;
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return Token == null ? 0 : Token.ToString().GetHashCode();
        }
    }

    /// <summary>A JSON array node.</summary>
    public class JSONArray : JSONNode
    {
        internal JSONArray(JToken token) : base(token) { }
    }

    /// <summary>A JSON object node.</summary>
    public class JSONObject : JSONNode
    {
        internal JSONObject(JToken token) : base(token) { }
    }
}
