// Stand-in for the third-party System.Net.Json library, written from its callers in this project
// (005 Car/*, 008 YouZan, 011). Parsing is handed on to Newtonsoft.Json.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Net.Json
{
    /// <summary>
    /// A JSON value with its member name; GetValue gives the plain value (string, long, double, bool or null).
    /// </summary>
    public class JsonObject
    {
        public string Name { get; set; }

        internal object Value;

        public virtual object GetValue()
        {
            return Value;
        }
    }

    /// <summary>
    /// Common part of objects and arrays: an ordered list of members.
    /// </summary>
    public abstract class JsonCollection : JsonObject, IEnumerable<JsonObject>
    {
        protected readonly List<JsonObject> items = new List<JsonObject>();

        public int Count
        {
            get { return items.Count; }
        }

        public JsonObject this[int index]
        {
            get { return items[index]; }
        }

        public void Add(JsonObject item)
        {
            items.Add(item);
        }

        public override object GetValue()
        {
            return this;
        }

        public IEnumerator<JsonObject> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>
    /// A JSON object; the string indexer gives the member with that name, or null.
    /// </summary>
    public class JsonObjectCollection : JsonCollection
    {
        public JsonObject this[string name]
        {
            get { return items.Find(i => i.Name == name); }
        }
    }

    /// <summary>
    /// A JSON array.
    /// </summary>
    public class JsonArrayCollection : JsonCollection
    {
    }

    /// <summary>
    /// Parses JSON text into JsonObjectCollection / JsonArrayCollection / JsonObject values.
    /// </summary>
    public class JsonTextParser
    {
        public JsonObject Parse(string json)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return Convert(JToken.ReadFrom(reader), null);
            }
        }

        private static JsonObject Convert(JToken token, string name)
        {
            JsonObject result;
            if (token is JObject)
            {
                JsonObjectCollection obj = new JsonObjectCollection();
                foreach (JProperty p in ((JObject)token).Properties()) obj.Add(Convert(p.Value, p.Name));
                result = obj;
            }
            else if (token is JArray)
            {
                JsonArrayCollection arr = new JsonArrayCollection();
                foreach (JToken t in (JArray)token) arr.Add(Convert(t, null));
                result = arr;
            }
            else
            {
                result = new JsonObject { Value = ((JValue)token).Value };
            }
            result.Name = name;
            return result;
        }
    }
}
