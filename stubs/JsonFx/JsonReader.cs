// Stand-in for JsonFx's JsonReader (JsonFx.Json) as src/ uses it (JsonReader.Deserialize<T>);
// own code, called members only. It hands the text to System.Text.Json, mapping public fields
// as well as properties, with names matched case-insensitively.
using System.Text.Json;

namespace JsonFx.Json {
    public class JsonReader {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true
        };

        /// <summary>
        /// Reads value as a T. Empty or null text gives default(T); malformed JSON throws
        /// System.Text.Json.JsonException.
        /// </summary>
        public static T Deserialize<T> (string value) {
            if (string.IsNullOrWhiteSpace(value)) return default(T);
            return JsonSerializer.Deserialize<T>(value, Options);
        }
    }
}
