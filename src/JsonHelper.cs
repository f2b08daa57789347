using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// JSON helpers for lists.
/// </summary>
public static class JsonHelper
{
    /// <summary>
    /// A JSON array to a list; "null" gives an empty list.
    /// </summary>
    public static List<T> FromListJson<T>(string json)
    {
        List<T> list = JsonConvert.DeserializeObject<List<T>>(json);
        return list ?? new List<T>();
    }
}
