// Stands in for PlistCS: a small reader of XML property lists (stand-in; see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace PlistCS
{
    /// <summary>
    /// Reads plist XML text: dict gives Dictionary&lt;string, object&gt;, array List&lt;object&gt;, string
    /// string, integer int (long when large), real double, true/false bool, date DateTime, data byte[].
    /// Text that is not a plist throws.
    /// </summary>
    public static class Plist
    {
        public static object readPlistSource(string source)
        {
            XElement root = XDocument.Parse(source).Root;
            XElement value = root.Name.LocalName == "plist" ? root.Elements().FirstOrDefault() : root;
            return value == null ? null : Read(value);
        }

        static object Read(XElement e)
        {
            switch (e.Name.LocalName)
            {
                case "dict":
                    var dict = new Dictionary<string, object>();
                    string key = null;
                    foreach (XElement child in e.Elements())
                    {
                        if (child.Name.LocalName == "key") key = child.Value;
                        else if (key != null) { dict[key] = Read(child); key = null; }
                    }
                    return dict;
                case "array":
                    return e.Elements().Select(Read).ToList();
                case "string":
                case "key":
                    return e.Value;
                case "integer":
                    long l = long.Parse(e.Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
                    return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
                case "real":
                    return double.Parse(e.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                case "true":
                    return true;
                case "false":
                    return false;
                case "date":
                    return DateTime.Parse(e.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                case "data":
                    return Convert.FromBase64String(string.Concat(e.Value.Where(c => !char.IsWhiteSpace(c))));
                default:
                    throw new FormatException("Plist: unknown element <" + e.Name.LocalName + ">");
            }
        }
    }
}
