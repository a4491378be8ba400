using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Reads the Graph API's JSON answers into the lists and dictionaries that the callers cast to.
/// </summary>
public static class Util
{
    /// <summary>
    /// The response's "data" list, each score entry a Dictionary with "user" a nested one; empty
    /// when there is none.
    /// </summary>
    public static List<object> DeserializeScores(string response)
    {
        JsonElement root = JsonDocument.Parse(response).RootElement;
        if (root.TryGetProperty("data", out JsonElement data))
        {
            return (List<object>)read(data);
        }
        return new List<object>();
    }

    private static object read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Dictionary<string, object> d = new Dictionary<string, object>();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    d[p.Name] = read(p.Value);
                }
                return d;
            case JsonValueKind.Array:
                List<object> l = new List<object>();
                foreach (JsonElement x in e.EnumerateArray())
                {
                    l.Add(read(x));
                }
                return l;
            case JsonValueKind.Number:
                return e.TryGetInt64(out long n) ? n : e.GetDouble();
            default:
                return e.ToString();
        }
    }
}
