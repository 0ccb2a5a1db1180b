/*
 * Wraps a value of type T so it can be stored as a JSON string: reading Json serializes Value with
 * Newtonsoft.Json and writing Json deserializes into Value, while SQLite's Ignore on Value leaves
 * Json as the mapped property.
 */
using Newtonsoft.Json;
using SQLite;

namespace Fabric.Services.Data
{
    public abstract class JsonRecord<T> where T : new()
    {
        public JsonRecord()
        {
        }

        public JsonRecord(T t)
        {
            Value = t;
        }

        /// <summary>
        /// Turns a missing nullable into the type's default, e.g. a null int? gives 0.
        /// </summary>
        public V UnNull<V>(V? v) where V : struct
        {
            if (v == null) return new V();
            return v.Value;
        }

        [JsonIgnore]
        public string Json { get => Serialize(Value); set => Value = Deserialize(value); }

        [Ignore]
        public T Value { get; set; }

        public virtual string Serialize(object value)
        {
            if (value == null) return null;
            return JsonConvert.SerializeObject(value);
        }
        public virtual T Deserialize(string value)
        {
            // An empty string throws, while null gives default(T).
            if (value == string.Empty) throw new System.ArgumentException("value cannot be an empty string");
            if (value == null) return default(T);
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
