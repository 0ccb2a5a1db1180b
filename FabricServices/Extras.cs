using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fabric.Services
{
    /// <summary>
    /// Named values handed between screens, and to and from the host app as a JSON object. Dates
    /// travel as ISO 8601 text and ids as their text form. A getter gives the type's default for a
    /// missing key.
    /// </summary>
    public class Extras
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        private readonly JObject _values;

        public Extras()
        {
            _values = new JObject();
        }

        public Extras(string json)
        {
            _values = string.IsNullOrEmpty(json) ? new JObject() : JsonConvert.DeserializeObject<JObject>(json, Settings) ?? new JObject();
        }

        public static Extras Empty => new Extras();

        public static Extras Create(string key, object value)
        {
            var extras = new Extras();
            extras.Put(key, value);
            return extras;
        }

        public void Put(string key, object value)
        {
            _values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        public bool HasExtra(string key) => _values.ContainsKey(key);

        public string GetString(string key) => Get<string>(key);

        public bool GetBool(string key) => Get<bool>(key);

        public int GetInt(string key) => Get<int>(key);

        public double GetDouble(string key) => Get<double>(key);

        public DateTime GetDateTime(string key) => Get<DateTime>(key);

        public Guid GetGuid(string key) => Get<Guid>(key);

        public List<Guid> GetGuidList(string key) => Get<List<Guid>>(key);

        public List<string> GetStringList(string key) => Get<List<string>>(key);

        public string ToJson() => _values.ToString(Formatting.None);

        private T Get<T>(string key)
        {
            var token = _values[key];
            return token == null || token.Type == JTokenType.Null ? default(T) : token.ToObject<T>();
        }
    }
}
