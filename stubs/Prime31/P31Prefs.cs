// Stands in for Prime31's P31Prefs (a cloud key-value store): a plain in-memory key store (stand-in; see README).
using System.Collections.Generic;

namespace Prime31
{
    /// <summary>String values by key; a missing key reads as null.</summary>
    public static class P31Prefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static void setString(string key, string value)
        {
            values[key] = value;
        }

        public static string getString(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public static void removeAll()
        {
            values.Clear();
        }
    }
}
