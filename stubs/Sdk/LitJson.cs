// Stand-in for LitJson (JsonMapper.ToObject<T>): hands the text on to System.Text.Json, filling public fields and arrays.
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        static JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            AllowTrailingCommas = true,
            ReadCommentHandling = JsonCommentHandling.Skip
        };

        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json.TrimStart('\uFEFF'), Options);
        }
    }
}
