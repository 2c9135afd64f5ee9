// Stands in for the PlayFab SDK's JSON values (PlayFab.Json): what a Cloud Script's FunctionResult turns into on the client.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace PlayFab.Json
{
    /// <summary>A JSON object from a Cloud Script result.</summary>
    public class JsonObject : Dictionary<string, object>
    {
    }

    /// <summary>A JSON array from a Cloud Script result.</summary>
    public class JsonArray : List<object>
    {
    }

    internal static class JsonValues
    {
        /// <summary>
        /// As the SDK's own parser does: strings stay strings, whole numbers become ulong (long when
        /// negative), other numbers double, objects and arrays JsonObject and JsonArray.
        /// </summary>
        internal static object FromToken(JToken token)
        {
            if (token == null) return null;
            switch (token.Type)
            {
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                case JTokenType.String:
                    return (string)token;
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.Integer:
                    if (token.ToString().StartsWith("-")) return (long)token;
                    return (ulong)token;
                case JTokenType.Float:
                    return (double)token;
                case JTokenType.Array:
                    JsonArray array = new JsonArray();
                    foreach (JToken item in (JArray)token) array.Add(FromToken(item));
                    return array;
                case JTokenType.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JProperty p in ((JObject)token).Properties()) obj[p.Name] = FromToken(p.Value);
                    return obj;
                default:
                    return token.ToString();
            }
        }
    }
}
