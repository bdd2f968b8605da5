/*
 * Turns JSON text into plain .NET values by walking JsonDocument's root element recursively, and
 * turns values back into JSON with JsonSerializer. The document is disposed once the conversion is
 * done, so the result holds no JsonElement.
 */
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// JSON helper on System.Text.Json: objects read as Dictionary&lt;string, object&gt;, arrays as
/// List&lt;object&gt;, numbers as long or double.
/// </summary>
internal class __Json
{
    /// <summary>
    /// Never throws: null, empty or unreadable text gives null.
    /// </summary>
    public static object Deserialize(string json)
    {
        if (string.IsNullOrEmpty(json)) return null;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return ToObject(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object ToObject(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var dic = new Dictionary<string, object>();
                // If a property name repeats, the later value wins.
                foreach (JsonProperty p in e.EnumerateObject()) dic[p.Name] = ToObject(p.Value);
                return dic;
            case JsonValueKind.Array:
                var list = new List<object>();
                foreach (JsonElement item in e.EnumerateArray()) list.Add(ToObject(item));
                return list;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                long l;
                // A whole number that fits a long stays a long, and any other number becomes a
                // double: 3 gives 3L, 3.5 gives 3.5 and 1e30 gives a double.
                if (e.TryGetInt64(out l)) return l;
                return e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                // JSON null gives null.
                return null;
        }
    }

    public static string Serialize(object obj)
    {
        // The value's runtime type decides the output, so a list of names becomes a JSON array of
        // strings.
        return JsonSerializer.Serialize(obj);
    }
}
