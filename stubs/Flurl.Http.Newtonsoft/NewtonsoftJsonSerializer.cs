// Stand-in for the package Flurl.Http.Newtonsoft (not served): Flurl 4's ISerializer doing its work with
// Newtonsoft.Json and the settings given to the constructor.
using System.IO;
using Flurl.Http.Configuration;
using Newtonsoft.Json;

namespace Flurl.Http.Newtonsoft
{
    public class NewtonsoftJsonSerializer : ISerializer
    {
        private readonly JsonSerializerSettings _settings;

        public NewtonsoftJsonSerializer(JsonSerializerSettings settings = null) => _settings = settings;

        public string Serialize(object obj) => JsonConvert.SerializeObject(obj, _settings);

        public T Deserialize<T>(string s) => JsonConvert.DeserializeObject<T>(s, _settings);

        public T Deserialize<T>(Stream stream)
        {
            using var reader = new StreamReader(stream);
            return JsonSerializer.CreateDefault(_settings).Deserialize<T>(new JsonTextReader(reader));
        }
    }
}
